using System;
using System.Web;
using System.Web.UI;
using PrinoRen.Security;

namespace MediaLibrarianCore.Helpers
{
    public static partial class EnumHelper
    {
        /// <summary>
        /// The text of an enum value (see GetDescription(object)).
        /// </summary>
        public static string GetDescription<T>(T enumValue) where T : struct
        {
            return GetDescription((object)enumValue);
        }
    }

    public static partial class ClientScriptHelper
    {
        public const string JQueryFancyBoxScriptURL = "~/js/jquery.fancybox.js";

        /// <summary>
        /// The fancyBox plug-in of jQuery (register jQuery first).
        /// </summary>
        public static void RegisterJQueryFancyBoxInclude(Page page)
        {
            registerInclude(page, "JQueryFancyBox", JQueryFancyBoxScriptURL);
        }
    }

    public static partial class URLs
    {
        /// <summary>
        /// The URL with the parameter set to the encrypted value (see SecureQueryParameter),
        /// bound to the salt (e.g. the site name); a value that doesn't expire stays valid for
        /// good, else for the default week.
        /// </summary>
        public static string AddSecureQueryParameter<T>(string url, string name, T value, bool expires, string salt)
        {
            var parameter = new SecureQueryParameter<T>(value, null) { Salt = salt };
            if (!expires)
                parameter.Expiration = TimeSpan.Zero;
            return AddQueryParameter(url, name, parameter.EncryptedString, false);
        }

        /// <summary>
        /// The current request's raw URL with the parameter set.
        /// </summary>
        public static string AddQueryParameterToRawUrl(string name, string value, bool urlEncodeValue)
        {
            return AddQueryParameter(HttpContext.Current.Request.RawUrl, name, value, urlEncodeValue);
        }
    }

    public partial class SiteHelper
    {
        public string LoginURL
        {
            get { return GetSiteURL("login.aspx"); }
        }
    }

    public static partial class ConfigHelper
    {
        /// <summary>
        /// The English name of the country preselected in country lists (written by the setup
        /// wizard from the portal's culture).
        /// </summary>
        public static string DefaultCountry
        {
            get { return GetAppSettingOrDefault("MediaLibrarian.DefaultCountry", null); }
        }

        public static partial class Profile
        {
            /// <summary>
            /// Whether an uploaded profile picture is kept as it came besides its thumbnail.
            /// </summary>
            public static bool KeepOriginalPicture
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.Profile.KeepOriginalPicture", true); }
            }
        }
    }
}
