using System;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarian.WebCode.HelperClasses
{
    /// <summary>
    /// Settings of the web application's configuration.
    /// </summary>
    public static class WebConfigurationHelper
    {
        /// <summary>
        /// Whether the portal runs in restricted mode (Web.config "MediaLibrarian.RestrictedMode"):
        /// pages then keep the master page their markup declares and add no template parts.
        /// </summary>
        public static bool IsLibrarianRestrictedMode()
        {
            return ConfigHelper.GetAppSettingOrDefaultBool("MediaLibrarian.RestrictedMode", false);
        }
    }
}

namespace WebCode.ApplicationSettings
{
    /// <summary>
    /// Fixed data of the web application.
    /// </summary>
    public static class CommonData
    {
        public const string EmptyImageFileName = "~/Pictures/EmptyPhoto.png";
        public const string EmptyMaleImageFileName = "~/Pictures/EmptyMale.png";
        public const string EmptyFemaleImageFileName = "~/Pictures/EmptyFemale.png";
    }
}

/// <summary>
/// Client script of the pop-up windows (RadWindow).
/// </summary>
public static class RadAjaxHelper
{
    /// <summary>
    /// Closes the window the current page is shown in, when it is shown in one.
    /// </summary>
    public const string CloseCurrentWindowScript = "if (window.frameElement && window.frameElement.radWindow) window.frameElement.radWindow.close()";
}
