using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace CatCommon.LanguageData
{
    /// <summary>
    /// The texts of the user's language, read once from CatLanguage.xml beside the program:
    /// &lt;Language&gt;&lt;Tag name="CCO_003_0002_CatDataForm"&gt;Open File&lt;/Tag&gt;...&lt;/Language&gt;.
    /// </summary>
    public class LanguageData
    {
        public static readonly LanguageData Instance = new LanguageData();

        private readonly Dictionary<string, string> tags = new Dictionary<string, string>();

        private LanguageData()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CatLanguage.xml");
            if (!File.Exists(file))
            {
                return;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                foreach (XmlElement tag in document.SelectNodes("/Language/Tag"))
                {
                    tags[tag.GetAttribute("name")] = tag.InnerText;
                }
            }
            catch (XmlException ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("LanguageData: " + file, ex);
            }
        }

        /// <summary>
        /// The text for the tag, or the default when the language file has none.
        /// </summary>
        public string GetTagFromName(string tag, string defaultText)
        {
            string text;
            return tags.TryGetValue(tag, out text) ? text : defaultText;
        }
    }
}
