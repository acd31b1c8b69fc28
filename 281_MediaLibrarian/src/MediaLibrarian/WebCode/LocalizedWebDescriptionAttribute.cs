/*
 * Supplies a Web Parts description looked up as a resource: the constructor's string is stored as
 * the base description and then used as a key into the Widgets resources at Widgets.Culture.
 */
using System;
using System.ComponentModel;
using System.Text;
using MediaLibrarian.WebCode.Resources;
using System.Web.UI.WebControls.WebParts;

namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// Represents a Description that is localizable and descends from WebDescriptionAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    [LicenseProvider(typeof(ViewUserControlLicenseProvider))]
    public sealed class LocalizedWebDescriptionAttribute : WebDescriptionAttribute
    {
        private bool m_isLocalized;

        public LocalizedWebDescriptionAttribute(string displayName)
            : base(displayName)
        {
            LicenseManager.Validate(typeof(LocalizedWebDescriptionAttribute));
        }

        public override String Description
        {
            get
            {
                // GetString returns null for a missing key, so an unknown key yields no
                // description rather than the key text.
                return Widgets.ResourceManager.GetString(base.Description, Widgets.Culture);
            }
        }
    }
}
