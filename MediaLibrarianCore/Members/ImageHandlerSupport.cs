namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Image helpers of the portal.
    /// </summary>
    public static partial class ImageHelper
    {
        public const string ContentTypeImage = "image/";
        public const string ContentTypePNG = "image/png";
        public const string ContentTypeJPG = "image/jpeg";
        public const string ContentTypeGIF = "image/gif";
    }

    public static partial class TextHelper
    {
        public const string Ico = "ico";
        public const string Jpg = "jpg";
    }

    public static partial class URLs
    {
        public static partial class Storage
        {
            /// <summary>
            /// The handler serving the portal's stored images (ImageHandler).
            /// </summary>
            public const string ImageHandlerURL = "~/image.axd";
        }
    }
}

namespace MediaLibrarian.WebCode.ApplicationSettings
{
    /// <summary>
    /// Settings of the sites' public pages.
    /// </summary>
    public static class PublicSite
    {
        /// <summary>
        /// Whether images asked for without caching are sent with no-cache.
        /// </summary>
        public static bool DisableCache
        {
            get { return MediaLibrarianCore.Helpers.ConfigHelper.GetAppSettingOrDefaultBool("MediaLibrarian.PublicSite.DisableCache", false); }
        }
    }
}
