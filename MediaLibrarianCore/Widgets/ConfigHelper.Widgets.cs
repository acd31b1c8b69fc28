namespace MediaLibrarianCore.Helpers
{
    public static partial class ConfigHelper
    {
        /// <summary>
        /// How many members the members widget lists when its user chose no number.
        /// </summary>
        public static int DefaultNumberOfMembers
        {
            get { return GetAppSettingOrDefaultInt("MediaLibrarian.DefaultNumberOfMembers", 10); }
        }
    }
}
