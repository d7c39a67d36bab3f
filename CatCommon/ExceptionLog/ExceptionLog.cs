using System;
using System.IO;

namespace CatCommon.ExceptionLog
{
    /// <summary>
    /// Appends one dated entry for each failure to CatDataCollector.log in the program's
    /// settings folder (ApplicationData/CatDataCollector).
    /// </summary>
    public class ExceptionLog
    {
        public static readonly ExceptionLog Instance = new ExceptionLog();

        private readonly object sync = new object();

        public static string SettingsFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CatDataCollector"); }
        }

        public string FileName
        {
            get { return Path.Combine(SettingsFolder, "CatDataCollector.log"); }
        }

        public void Write(string text, Exception exception)
        {
            try
            {
                lock (sync)
                {
                    Directory.CreateDirectory(SettingsFolder);
                    File.AppendAllText(FileName, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}{3}",
                        DateTime.Now, text, exception, Environment.NewLine));
                }
            }
            catch (IOException)
            {
                // The log is the last resort: a log that cannot be written is not reported.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
