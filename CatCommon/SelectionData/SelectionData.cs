using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace CatCommon.SelectionData
{
    /// <summary>
    /// The dates of one unit whose records are shown, as Format_DDMMYYYY text.
    /// </summary>
    public class Selection
    {
        public string SerialNumber = string.Empty;
        public List<string> Dates = new List<string>();
    }

    /// <summary>
    /// The chosen dates of every unit, kept in Selection.xml in the program's settings folder.
    /// </summary>
    public static class SelectionData
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<Selection>));

        public static string FileName
        {
            get { return Path.Combine(ExceptionLog.ExceptionLog.SettingsFolder, "Selection.xml"); }
        }

        /// <summary>
        /// Fills the list with the saved selections; leaves it as it is when none are saved.
        /// </summary>
        public static void Read(ref List<Selection> selections)
        {
            if (!File.Exists(FileName))
            {
                return;
            }
            using (FileStream stream = File.OpenRead(FileName))
            {
                selections = (List<Selection>)serializer.Deserialize(stream);
            }
        }

        public static void Write(List<Selection> selections)
        {
            Directory.CreateDirectory(ExceptionLog.ExceptionLog.SettingsFolder);
            using (FileStream stream = File.Create(FileName))
            {
                serializer.Serialize(stream, selections);
            }
        }
    }
}
