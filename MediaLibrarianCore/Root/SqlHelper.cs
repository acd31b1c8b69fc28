using System;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Helps building where expressions from user input.
    /// </summary>
    public static partial class SqlHelper
    {
        /// <summary>
        /// The value made safe to stand inside a quoted SQL string: quotes are doubled; null gives
        /// an empty string.
        /// </summary>
        public static string CleanValue(string value)
        {
            return value == null ? String.Empty : value.Replace("'", "''");
        }
    }
}
