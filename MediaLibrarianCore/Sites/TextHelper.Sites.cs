using System;
using System.Text.RegularExpressions;

namespace MediaLibrarianCore.Helpers
{
    public static partial class TextHelper
    {
        private static readonly Regex _body = new Regex("<body[^>]*>(.*)</body>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

    }
}
