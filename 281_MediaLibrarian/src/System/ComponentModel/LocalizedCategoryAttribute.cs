/*
 * Property category attribute whose name is translated through the Widgets resource set.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Resources;

namespace System.ComponentModel
{
    /// used to
    /// [LocalizedCategory("General")]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class LocalizedCategoryAttribute : CategoryAttribute
    {
        #region constructor

        public LocalizedCategoryAttribute(string category)
            : base(category)
        {
        }

        #endregion


        /// <summary>
        /// Looks the category text up as a resource key for the Widgets culture; CategoryAttribute
        /// keeps the original text when this returns null.
        /// </summary>
        protected override string GetLocalizedString(string value) =>
            MediaLibrarian.WebCode.Resources.Widgets.ResourceManager.GetString(value, MediaLibrarian.WebCode.Resources.Widgets.Culture);

    }
}
