using System;
using System.Collections.Generic;
using PrinoRen;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Text helpers of the portal.
    /// </summary>
    public static partial class TextHelper
    {
        public static string JoinString(IEnumerable<string> values, string delimiter)
        {
            if (values == null) throw new ArgumentNullException("values", "values can't be null");
            return String.Join(delimiter, values);
        }

        /// <summary>
        /// The non-empty parts of the text between the delimiters; none for null or empty text.
        /// </summary>
        public static string[] SplitString(string text, string delimiter)
        {
            if (String.IsNullOrEmpty(text))
                return new string[0];
            return text.Split(new[] { delimiter }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Plain text of HTML, short enough for a tooltip.
        /// </summary>
        public static string Html2ToolTip(string html)
        {
            return ConversionHelper.Html2ToolTip(html);
        }
    }
}
