using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace MediaLibrarianCore.PayPal
{
    /// <summary>
    /// Reads and writes the values PayPal's buttons and notifications carry.
    /// </summary>
    public static class PayPalHelper
    {
        /// <summary>
        /// The longest item name PayPal takes.
        /// </summary>
        public const int MaxNameLength = 127;

        private static readonly string[] _dateFormats = { "HH:mm:ss MMM dd, yyyy", "HH:mm:ss MMM d, yyyy" };

        /// <summary>
        /// The local time of a PayPal date ("08:43:13 Dec 02, 2011 PST", Pacific time); null when
        /// the text is empty or isn't such a date.
        /// </summary>
        public static DateTime? ParseDate(string text)
        {
            if (String.IsNullOrEmpty(text))
                return null;
            Match match = Regex.Match(text.Trim(), @"^(?<time>.+?)\s+(?<zone>PST|PDT)$", RegexOptions.IgnoreCase);
            if (!match.Success)
                return null;
            DateTime time;
            if (!DateTime.TryParseExact(match.Groups["time"].Value, _dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                return null;
            TimeSpan offset = TimeSpan.FromHours(String.Compare(match.Groups["zone"].Value, "PDT", true) == 0 ? -7 : -8);
            return new DateTimeOffset(time, offset).LocalDateTime;
        }

        /// <summary>
        /// An amount as PayPal writes it ("9.99"); null when the text is empty or isn't a number.
        /// </summary>
        public static decimal? ParseAmount(string text)
        {
            decimal amount;
            if (String.IsNullOrEmpty(text) || !Decimal.TryParse(text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out amount))
                return null;
            return amount;
        }

        /// <summary>
        /// An amount as PayPal reads it: two decimals after a point, e.g. 9.5 as "9.50".
        /// </summary>
        public static string GetAmountRepresentation(decimal amount)
        {
            return amount.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The name without the characters that would break the HTML attribute it is written
        /// into (" ' &lt; &gt; &amp;), cut to the length PayPal takes.
        /// </summary>
        public static string FilterName(string name)
        {
            if (name == null) throw new ArgumentNullException("name", "name can't be null");
            string filtered = Regex.Replace(name, "[\"'<>&]", String.Empty);
            return filtered.Length > MaxNameLength ? filtered.Substring(0, MaxNameLength) : filtered;
        }

        /// <summary>
        /// The country code PayPal shows its pages in (lc) for the current UI culture, e.g. "DE"
        /// for de-DE; "US" for the invariant culture.
        /// </summary>
        public static string GetCurrentLanguage()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            if (culture.IsNeutralCulture)
                culture = CultureInfo.CreateSpecificCulture(culture.Name);
            if (String.IsNullOrEmpty(culture.Name))
                return "US";
            return new RegionInfo(culture.Name).TwoLetterISORegionName;
        }

        /// <summary>
        /// Turns the code of a button made at PayPal (a form posting hidden fields to PayPal) into
        /// fields that can stand inside the page's form: the hidden fields, rebuilt from their
        /// names and values, and the button, which posts them to the form's action through the
        /// client function PayPalSubmit. Anything else of the code is left out. Never throws:
        /// parsingSucceeded is false, and the result empty, for code that isn't such a form.
        /// </summary>
        public static string ConvertExistingButtonCodeSafe(string code, string formClientID, out bool parsingSucceeded)
        {
            parsingSucceeded = false;
            if (String.IsNullOrEmpty(code) || String.IsNullOrEmpty(formClientID))
                return String.Empty;
            Match form = Regex.Match(code, @"<form\b([^>]*)>(.*?)</form>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!form.Success)
                return String.Empty;
            Uri action;
            if (!Uri.TryCreate(getAttribute(form.Groups[1].Value, "action"), UriKind.Absolute, out action) || (action.Scheme != Uri.UriSchemeHttp && action.Scheme != Uri.UriSchemeHttps))
                return String.Empty;

            var fields = new StringBuilder();
            string button = null;
            bool hasCommand = false;
            foreach (Match input in Regex.Matches(form.Groups[2].Value, @"<input\b([^>]*)>", RegexOptions.IgnoreCase))
            {
                string attributes = input.Groups[1].Value;
                string type = (getAttribute(attributes, "type") ?? "text").ToLowerInvariant();
                string name = getAttribute(attributes, "name");
                if (type == "hidden" && !String.IsNullOrEmpty(name))
                {
                    fields.AppendFormat("<input type=\"hidden\" name=\"{0}\" value=\"{1}\"/>", HttpUtility.HtmlAttributeEncode(name), HttpUtility.HtmlAttributeEncode(getAttribute(attributes, "value") ?? String.Empty));
                    hasCommand |= name == "cmd";
                }
                else if (button == null && (type == "image" || type == "submit"))
                {
                    string onClick = HttpUtility.HtmlAttributeEncode(String.Format("PayPalSubmit(this,'wrap-paypalButton','{0}','{1}')",
                        HttpUtility.JavaScriptStringEncode(formClientID), HttpUtility.JavaScriptStringEncode(action.AbsoluteUri)));
                    button = type == "image"
                        ? String.Format("<input type=\"image\" src=\"{0}\" border=\"0\" name=\"submit\" alt=\"{1}\" onclick=\"{2}\"/>",
                            HttpUtility.HtmlAttributeEncode(getAttribute(attributes, "src") ?? String.Empty), HttpUtility.HtmlAttributeEncode(getAttribute(attributes, "alt") ?? String.Empty), onClick)
                        : String.Format("<input type=\"submit\" name=\"submit\" value=\"{0}\" onclick=\"{1}\"/>",
                            HttpUtility.HtmlAttributeEncode(getAttribute(attributes, "value") ?? "PayPal"), onClick);
                }
            }
            if (!hasCommand || button == null)
                return String.Empty;
            parsingSucceeded = true;
            return button + fields;
        }

        private static string getAttribute(string attributes, string name)
        {
            Match match = Regex.Match(attributes, @"(?<![\w-])" + name + @"\s*=\s*(?:""(?<v>[^""]*)""|'(?<v>[^']*)'|(?<v>[^\s>]+))", RegexOptions.IgnoreCase);
            return match.Success ? HttpUtility.HtmlDecode(match.Groups["v"].Value) : null;
        }
    }
}
