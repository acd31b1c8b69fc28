using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web.Hosting;

namespace MediaLibrarianCore.Helpers
{
    public static partial class EnumHelper
    {
        /// <summary>
        /// Reads a member of the enum by name; false (and the default value) for text that names
        /// no member, numbers included.
        /// </summary>
        public static bool TryParseEnum<T>(string text, bool ignoreCase, out T value) where T : struct
        {
            value = default(T);
            string name = text == null ? null : text.Trim();
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            if (String.IsNullOrEmpty(name) || !Enum.GetNames(typeof(T)).Any(member => String.Equals(member, name, comparison)))
                return false;
            value = (T)Enum.Parse(typeof(T), name, ignoreCase);
            return true;
        }

        public static T GetEnumOrDefault<T>(string text, bool ignoreCase, T defaultValue) where T : struct
        {
            T value;
            return TryParseEnum(text, ignoreCase, out value) ? value : defaultValue;
        }

        public static T? GetEnumOrNull<T>(string text, bool ignoreCase) where T : struct
        {
            T value;
            return TryParseEnum(text, ignoreCase, out value) ? value : (T?)null;
        }
    }

    public static partial class TextHelper
    {
        private const string RandomStringCharacters = "abcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// A random text of small letters and digits.
        /// </summary>
        public static string GenerateRandomString(int length)
        {
            if (length < 0) throw new ArgumentOutOfRangeException("length", "length can't be negative");
            var bytes = new byte[length];
            using (var random = new RNGCryptoServiceProvider())
                random.GetBytes(bytes);
            var text = new StringBuilder(length);
            foreach (byte b in bytes)
                text.Append(RandomStringCharacters[b % RandomStringCharacters.Length]);
            return text.ToString();
        }
    }

    /// <summary>
    /// Writes entries into the day's log file, ~/App_Data/Logs/yyyy-MM-dd.log.
    /// </summary>
    public static class FileLogger
    {
        public const string LogFolder = "~/App_Data/Logs";

        private static readonly object _syncLock = new object();

        /// <summary>
        /// Writes the title with the time, then one "name = value" line per value.
        /// </summary>
        public static void WriteEntry(string title, NameValueCollection values)
        {
            if (title == null) throw new ArgumentNullException("title", "title can't be null");
            if (values == null) throw new ArgumentNullException("values", "values can't be null");
            var entry = new StringBuilder();
            entry.AppendFormat("{0:u} {1}", DateTime.Now, title).AppendLine();
            foreach (string name in values.AllKeys)
                entry.AppendFormat("{0} = {1}", name, values[name]).AppendLine();
            string folder = HostingEnvironment.MapPath(LogFolder);
            lock (_syncLock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyy-MM-dd") + ".log"), entry.ToString(), Encoding.UTF8);
            }
        }
    }
}
