using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace MediaLibrarianCore.Helpers
{
    public static partial class ConfigHelper
    {
        /// <summary>
        /// How many classified ads the classifieds widget shows when its user chose no number.
        /// </summary>
        public static int DefaultNumberOfClassifieds
        {
            get { return GetAppSettingOrDefaultInt("MediaLibrarian.DefaultNumberOfClassifieds", 5); }
        }

        public static partial class Classifieds
        {
            /// <summary>
            /// Whether ads show, ask for and are searched by a price.
            /// </summary>
            public static bool DisplayCompensation
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.Classifieds.DisplayCompensation", true); }
            }

            /// <summary>
            /// Whether ads can be commented on.
            /// </summary>
            public static bool AllowComments
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.Classifieds.AllowComments", true); }
            }
        }
    }

    public static partial class URLs
    {
        public static partial class Controls
        {
            public const string EditClassifiedControlURL = "~/Controls/Classifieds/editClassified.ascx";
        }
    }

    public partial class SiteHelper
    {
        /// <summary>
        /// The site's page of a classified ad; {0} is the ad's ID.
        /// </summary>
        public string ClassifiedWithParameter
        {
            get { return GetSiteURL("Classified.aspx?" + Constants.CHClassifiedGuid + "={0}"); }
        }

        public string External_ClassifiedWithParameter
        {
            get { return URLs.ResolveToExternal(ClassifiedWithParameter); }
        }
    }

    public static partial class TextHelper
    {
        /// <summary>
        /// Puts a space before each capital that follows a small letter or digit ("CarsAndBikes":
        /// "Cars And Bikes").
        /// </summary>
        public static string SplitCamelCase(string text)
        {
            if (String.IsNullOrEmpty(text)) return text;
            return Regex.Replace(text, "(?<=[a-z0-9])(?=[A-Z])", " ");
        }
    }
}

namespace MediaLibrarianCore
{
    public partial class User
    {
        public string State { get; set; }
    }

    /// <summary>
    /// A string writer that reports the given encoding (in an XML declaration written to it).
    /// </summary>
    public class StringWriterWithEncoding : StringWriter
    {
        private readonly Encoding _encoding;

        public StringWriterWithEncoding(Encoding encoding)
        {
            if (encoding == null) throw new ArgumentNullException("encoding", "encoding can't be null");
            _encoding = encoding;
        }

        public override Encoding Encoding
        {
            get { return _encoding; }
        }
    }
}
