/*
 * Display-name attribute for web part properties. Its constructor argument is a resource key, and
 * DisplayName looks that key up in the Widgets resources using their Culture.
 */
using System;
using System.Web.UI.WebControls.WebParts;

namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// Localized version of WebDisplayName attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class LocalizedWebDisplayNameAttribute : WebDisplayNameAttribute
    {
        private bool _isLocalized;

        public LocalizedWebDisplayNameAttribute(string displayName) : base(displayName) { }

        public override string DisplayName
        {
            get
            {
                // ResourceManager.GetString returns null for a missing key, so an unknown key
                // gives a null display name.
                return MediaLibrarian.WebCode.Resources.Widgets.ResourceManager.GetString(DisplayNameValue, MediaLibrarian.WebCode.Resources.Widgets.Culture);
            }
        }
    }
}
