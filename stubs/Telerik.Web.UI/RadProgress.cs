// Stands in for Telerik.Web.UI.RadProgressManager and RadProgressArea of the Telerik UI for ASP.NET
// AJAX suite (not served by any registry). The real pair polls the server for the progress of a large
// upload, fed by the suite's own upload module; this stand-in has no such module, so both controls
// exist with the settings the upload pages give them and render nothing: the upload itself works
// without them (see RadUpload).
using System;
using System.Globalization;
using System.Web.UI;

namespace Telerik.Web.UI
{
    /// <summary>
    /// The page-wide part of the upload progress display; renders nothing here.
    /// </summary>
    public class RadProgressManager : Control
    {
        /// <summary>
        /// Renders nothing: there is no progress to poll without the suite's upload module.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
        }
    }

    /// <summary>
    /// The area that would show the progress of an upload; renders nothing here.
    /// </summary>
    public class RadProgressArea : Control
    {
        /// <summary>
        /// Gets or sets the culture of the area's texts; the current UI culture when not set.
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                string name = (string)ViewState["Culture"];
                return name == null ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(name);
            }
            set { ViewState["Culture"] = value == null ? null : value.Name; }
        }

        /// <summary>
        /// Renders nothing: there is no progress to poll without the suite's upload module.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
