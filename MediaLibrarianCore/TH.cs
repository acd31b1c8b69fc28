using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace MediaLibrarianCore
{
    /// <summary>
    /// Translates the portal's texts in the current UI culture. The texts of a group are the
    /// string resources "Texts.{group}" of the web application (the .restext files under
    /// MediaLibrarian.WebCode/Texts); a page or control's group is its code-behind class name.
    /// A key its group lacks is looked up in the group "Common"; a key found nowhere is
    /// returned as it is.
    /// </summary>
    public static partial class TH
    {
        public const string CommonGroup = "Common";

        private static readonly Assembly _assembly = typeof(TH).Assembly;
        private static readonly HashSet<string> _resourceNames = new HashSet<string>(_assembly.GetManifestResourceNames());
        private static readonly ConcurrentDictionary<string, ResourceManager> _managers = new ConcurrentDictionary<string, ResourceManager>();

        public static string Translate(string group, string key)
        {
            return TranslateOrDefault(group, key, key);
        }

        /// <summary>
        /// Translates in the group of the context: the class of a page or control (the code-behind
        /// class for markup compiled at run time), else the context's type name.
        /// </summary>
        public static string Translate(object context, string key)
        {
            if (context == null) throw new ArgumentNullException("context", "context can't be null");
            Type type = context.GetType();
            while (type.Namespace == "ASP" && type.BaseType != null)
                type = type.BaseType;
            return Translate(type.Name, key);
        }

        /// <summary>
        /// The text of the key in the group or in Common, else the default text.
        /// </summary>
        public static string TranslateOrDefault(string group, string key, string defaultText)
        {
            if (key == null) throw new ArgumentNullException("key", "key can't be null");
            return find(group, key) ?? find(CommonGroup, key) ?? defaultText;
        }

        private static string find(string group, string key)
        {
            if (String.IsNullOrEmpty(group) || !_resourceNames.Contains("Texts." + group + ".resources"))
                return null;
            ResourceManager manager = _managers.GetOrAdd(group, g => new ResourceManager("Texts." + g, _assembly));
            return manager.GetString(key, Thread.CurrentThread.CurrentUICulture);
        }
    }
}
