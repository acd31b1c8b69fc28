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
    }
}
