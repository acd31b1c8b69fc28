using System.Web.Configuration;

namespace MediaLibrarianCore.Helpers
{
    public static partial class ConfigHelper
    {
        /// <summary>
        /// The app-relative folder where uploads wait until they are moved to their place.
        /// </summary>
        public static string UploadTempFolder
        {
            get { return GetAppSettingOrDefault("MediaLibrarian.UploadTempFolder", "~/App_Data/Temp"); }
        }

        /// <summary>
        /// The UI culture set in Web.config (system.web/globalization uiCulture).
        /// </summary>
        public static string GetUICulture()
        {
            return ((GlobalizationSection)WebConfigurationManager.GetSection("system.web/globalization")).UICulture;
        }

        /// <summary>
        /// The culture set in Web.config (system.web/globalization culture).
        /// </summary>
        public static string GetCulture()
        {
            return ((GlobalizationSection)WebConfigurationManager.GetSection("system.web/globalization")).Culture;
        }
    }
}
