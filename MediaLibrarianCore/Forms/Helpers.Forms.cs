using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.UI;
using PrinoRen;

namespace MediaLibrarianCore.Helpers
{
    public static partial class TextHelper
    {
        /// <summary>
        /// The text up to its first line break, or its first characters up to the number.
        /// </summary>
        public static string CutText(string text, int maxNumberOfCharacters)
        {
            return ConversionHelper.CutText(text, maxNumberOfCharacters);
        }
    }

    public static partial class LocalizationHelper
    {
        private static readonly HashSet<string> _cultureNames = new HashSet<string>(
            CultureInfo.GetCultures(CultureTypes.AllCultures).Select(c => c.Name).Where(n => n.Length > 0), StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Whether the file is the copy of another for a culture, named as GetLocalizedFilePath
        /// looks for it ("Form.de-DE.xml", "Form.de.xml" beside "Form.xml").
        /// </summary>
        public static bool IsLocalizedFile(string path)
        {
            if (String.IsNullOrEmpty(path)) throw new ArgumentNullException("path", "path can't be null");
            string stem = Path.GetFileNameWithoutExtension(path);
            int dot = stem.LastIndexOf('.');
            return dot >= 0 && _cultureNames.Contains(stem.Substring(dot + 1));
        }
    }

    public static partial class ClientScriptHelper
    {
        /// <summary>
        /// The video chat's browser script: a stand-in for the OpenTok script that opens no
        /// connection.
        /// </summary>
        public const string TokBoxScriptURL = "~/js/TB.min.js";

        public static void RegisterTokBoxInclude(Page page)
        {
            registerInclude(page, "TokBox", TokBoxScriptURL);
        }
    }

    public static partial class ConfigHelper
    {
        public static partial class Forms
        {
            /// <summary>
            /// Whether forms may offer a video chat with the site.
            /// </summary>
            public static bool EnableVideoChat
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.Forms.EnableVideoChat", false); }
            }
        }
    }

    public static partial class URLs
    {
        public static partial class Controls
        {
            public const string EditFormControlURL = "~/Controls/Form/editForm.ascx";
            public const string EditFormResultsControlURL = "~/Controls/Form/editFormResults.ascx";
        }
    }
}

namespace MediaLibrarianCore
{
    public partial class Site
    {
        /// <summary>
        /// The form the site's form page shows; the default form when null.
        /// </summary>
        public Guid? CurrentFormID { get; set; }
    }

    public partial class SubscriptionLevel
    {
    }
}
