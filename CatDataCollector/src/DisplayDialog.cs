using System;
using System.Windows.Forms;

namespace CatDataCollector
{
    /// <summary>
    /// A dialog whose saved change the main window shows by reloading its grid: OK saves and calls
    /// Accept, and the display event is raised once the dialog is hidden, so that the reload's
    /// wait dialog does not show over it.
    /// </summary>
    public class DisplayDialog : Form
    {
        private CatDataEvent.CatDataEvent.DisplayEventHandler displayEvent;
        private bool accepted;

        public void SetDisplayEvent(CatDataEvent.CatDataEvent.DisplayEventHandler handler)
        {
            displayEvent = handler;
        }

        /// <summary>
        /// Closes the dialog with OK after its change is saved.
        /// </summary>
        protected void Accept()
        {
            accepted = true;
            this.DialogResult = DialogResult.OK;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                accepted = false;
            }
            base.OnVisibleChanged(e);
            if (!Visible && accepted)
            {
                accepted = false;
                if (displayEvent != null)
                {
                    displayEvent(this, EventArgs.Empty);
                }
            }
        }
    }
}
