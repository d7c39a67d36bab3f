using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using CatCommon.ExceptionLog;

namespace CatDataCollector.DataCollectionData
{
    /// <summary>
    /// The grid's fields that the user chose to show, in display order, kept in Fields.xml in the
    /// program's settings folder.
    /// </summary>
    public class DataCollectionData
    {
        public static readonly DataCollectionData Instance = new DataCollectionData();

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<string>));

        /// <summary>
        /// Null while no choice is saved.
        /// </summary>
        private List<string> visibleFields;

        private DataCollectionData()
        {
            if (File.Exists(FileName))
            {
                using (FileStream stream = File.OpenRead(FileName))
                {
                    visibleFields = (List<string>)serializer.Deserialize(stream);
                }
            }
        }

        public static string FileName
        {
            get { return Path.Combine(ExceptionLog.SettingsFolder, "Fields.xml"); }
        }

        /// <summary>
        /// True while no field choice is saved: the grid shows every field.
        /// </summary>
        public bool Default
        {
            get { return visibleFields == null; }
        }

        public void GetVisibleFields(ref List<string> fields)
        {
            fields = visibleFields == null ? new List<string>() : new List<string>(visibleFields);
        }

        public string GetNameFromDisplayIndex(int displayIndex)
        {
            return visibleFields[displayIndex];
        }

        /// <summary>
        /// Saves the fields to show, in display order.
        /// </summary>
        public void SetVisibleFields(List<string> fields)
        {
            Directory.CreateDirectory(ExceptionLog.SettingsFolder);
            using (FileStream stream = File.Create(FileName))
            {
                serializer.Serialize(stream, fields);
            }
            visibleFields = new List<string>(fields);
        }
    }
}
