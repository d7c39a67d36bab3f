namespace Rentadex.Bellelor.System32DriverDeleter.Properties
{
    /// <summary>
    /// The program's settings; System32DriverDeleter.exe.config (App.config) can change them.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance =
            (Settings)System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The folder under the system folder that holds the driver files.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("drivers")]
        public string DriversFolderName
        {
            get { return (string)this["DriversFolderName"]; }
        }
    }
}
