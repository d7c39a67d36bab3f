using System;

namespace CatDataCollector.CatDataEvent
{
    /// <summary>
    /// The events by which the dialogs and the reference control report to the main window.
    /// </summary>
    public class CatDataEvent
    {
        /// <summary>
        /// A saved change that the grid shows on reloading.
        /// </summary>
        public delegate void DisplayEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Texts that the user applies to the selected rows.
        /// </summary>
        public delegate void ReferenceEventHandler(object sender, ReferenceEventArgs e);

        /// <summary>
        /// The file that an export writes.
        /// </summary>
        public class OutputEventArgs : EventArgs
        {
            public string mszFile;

            public OutputEventArgs(string file)
            {
                mszFile = file;
            }
        }

        public class ReferenceEventArgs : EventArgs
        {
            public string mszReference;
            public string mszPlantNumber;
            public string mszFreeText;

            public ReferenceEventArgs(string reference, string plantNumber, string freeText)
            {
                mszReference = reference;
                mszPlantNumber = plantNumber;
                mszFreeText = freeText;
            }
        }
    }
}
