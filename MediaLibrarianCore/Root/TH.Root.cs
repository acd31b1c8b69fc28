using System;
using System.Globalization;

namespace MediaLibrarianCore
{
    public static partial class TH
    {
        /// <summary>
        /// The text of the key in the group (see Translate), converted to the type.
        /// </summary>
        public static T Translate<T>(string group, string key)
        {
            return (T)Convert.ChangeType(Translate(group, key), typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
