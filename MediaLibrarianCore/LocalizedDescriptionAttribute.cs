using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The description of an enum value or member, with the translation key that names it in
    /// other languages; Description is the default text.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _resourceKey;

        public LocalizedDescriptionAttribute(string resourceKey, string defaultDescription)
            : base(defaultDescription)
        {
            if (String.IsNullOrEmpty(resourceKey)) throw new ArgumentNullException("resourceKey", "resourceKey can't be null");
            _resourceKey = resourceKey;
        }

        public string ResourceKey
        {
            get { return _resourceKey; }
        }
    }
}
