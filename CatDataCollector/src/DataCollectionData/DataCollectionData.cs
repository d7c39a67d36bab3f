using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CatCommon.ExceptionLog;
using CatCommon.Globals;

namespace CatDataCollector.DataCollectionData
{
    /// <summary>
    /// One field of the grid and whether it is shown.
    /// </summary>
    public class Field
    {
        [XmlAttribute]
        public string Name = string.Empty;

        [XmlAttribute]
        public bool Visible;

        public Field()
        {
        }

        public Field(string name, bool visible)
        {
            Name = name;
            Visible = visible;
        }
    }

    /// <summary>
    /// The field choice of the field chooser: every field of the grid, the hidden ones too, with
    /// whether it is shown, in display order. Kept in Fields.xml in the program's settings folder,
    /// which is read at each use.
    /// </summary>
    public class DataCollectionData
    {
        public static readonly DataCollectionData Instance = new DataCollectionData();

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<Field>), new XmlRootAttribute("Fields"));

        private DataCollectionData()
        {
        }

        public static string FileName
        {
            get { return Path.Combine(ExceptionLog.SettingsFolder, "Fields.xml"); }
        }

        /// <summary>
        /// True while no field choice is saved, or the saved one shows every field (in any order).
        /// </summary>
        public bool Default
        {
            get
            {
                List<Field> saved = Saved();
                return saved == null || saved.All(choice => choice.Visible);
            }
        }

        /// <summary>
        /// The names of the shown fields, in display order; none while no choice is saved.
        /// </summary>
        public void GetVisibleFields(ref List<string> visibleFields)
        {
            visibleFields = VisibleNames();
        }

        /// <summary>
        /// The name of the shown field at the display index.
        /// </summary>
        public string GetNameFromDisplayIndex(int displayIndex)
        {
            return VisibleNames()[displayIndex];
        }

        /// <summary>
        /// Every field to offer: the saved ones in their order, then each of the columns that is
        /// not among them (GPIO columns as the one GPIO field), shown only while no choice is
        /// saved.
        /// </summary>
        public List<Field> GetFields(IEnumerable<string> columns)
        {
            List<Field> saved = Saved();
            List<Field> result = saved == null ? new List<Field>() : saved.Select(field => new Field(field.Name, field.Visible)).ToList();
            foreach (string column in columns)
            {
                string name = column.StartsWith(Constants.sDataColumns_GPIO) ? Constants.sDataColumns_GPIO : column;
                if (!result.Any(field => field.Name == name))
                {
                    result.Add(new Field(name, saved == null));
                }
            }
            return result;
        }

        /// <summary>
        /// Saves every field with whether it is shown, in display order.
        /// </summary>
        public void SetFields(List<Field> newFields)
        {
            Directory.CreateDirectory(ExceptionLog.SettingsFolder);
            using (FileStream stream = File.Create(FileName))
            {
                serializer.Serialize(stream, newFields);
            }
        }

        private List<string> VisibleNames()
        {
            List<Field> saved = Saved();
            return saved == null ? new List<string>() : saved.Where(field => field.Visible).Select(field => field.Name).ToList();
        }

        /// <summary>
        /// The saved fields; null when none are saved or the file cannot be read.
        /// </summary>
        private List<Field> Saved()
        {
            if (!File.Exists(FileName))
            {
                return null;
            }
            try
            {
                using (FileStream stream = File.OpenRead(FileName))
                {
                    return (List<Field>)serializer.Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataCollectionData: " + FileName, ex);
                return null;
            }
        }
    }
}
