using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web.Hosting;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Files and settings by the current UI culture.
    /// </summary>
    public static partial class LocalizationHelper
    {
        /// <summary>
        /// The file of the current UI culture beside the given one ("Page.de-DE.aspx", then
        /// "Page.de.aspx") when it exists, else the given one. A path that names an existing file is
        /// taken as physical (as the forms' paths are), any other as virtual.
        /// </summary>
        public static string GetLocalizedFilePath(string virtualPath)
        {
            if (String.IsNullOrEmpty(virtualPath)) throw new ArgumentNullException("virtualPath", "virtualPath can't be null");
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            bool isPhysical = File.Exists(virtualPath);
            string extension = Path.GetExtension(virtualPath);
            string stem = virtualPath.Substring(0, virtualPath.Length - extension.Length);
            foreach (string name in new[] { culture.Name, culture.TwoLetterISOLanguageName })
            {
                if (String.IsNullOrEmpty(name) || name == "iv")
                    continue;
                string localized = String.Format("{0}.{1}{2}", stem, name, extension);
                string physical = isPhysical ? localized : HostingEnvironment.MapPath(localized);
                if (physical != null && File.Exists(physical))
                    return localized;
            }
            return virtualPath;
        }

        /// <summary>
        /// The language of the HTML editor: the UI culture's two-letter code ("en" for the
        /// invariant culture).
        /// </summary>
        public static string GetTinyMCELanguage()
        {
            string language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            return language == "iv" ? "en" : language;
        }

        /// <summary>
        /// The culture itself when it is specific, else the specific culture of its language
        /// ("de" gives "de-DE"); the invariant culture stays invariant.
        /// </summary>
        public static CultureInfo ConvertToCultureSpecific(CultureInfo culture)
        {
            if (culture == null) throw new ArgumentNullException("culture", "culture can't be null");
            if (!culture.IsNeutralCulture)
                return culture;
            return CultureInfo.CreateSpecificCulture(culture.Name);
        }
    }
}
