using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace zalnoRo.WebControls {
    /// <summary>
    /// Hyperlink that opens its NavigateUrl in a separate window (for example the help) instead of
    /// the current one. Setting Attributes["onclick"] (even to an empty string) replaces the
    /// window script, so the link can be switched off.
    /// </summary>
    public class RemoteWindowLink : HyperLink {

        /// <summary>Name of the window the links open in; every remote link reuses the same window.</summary>
        public const string RemoteWindowName = "RemoteWindow";

        /// <summary>Features of the opened window.</summary>
        public const string RemoteWindowFeatures = "width=800,height=600,resizable=yes,scrollbars=yes";

        protected override void AddAttributesToRender(HtmlTextWriter writer) {
            // The script is written only when nobody set onclick and there is an address to open;
            // it returns false so the browser does not follow the href as well.
            if (Attributes["onclick"] == null && Enabled && !string.IsNullOrEmpty(NavigateUrl)) {
                string url = ResolveClientUrl(NavigateUrl);
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, string.Format(
                    "window.open('{0}', '{1}', '{2}'); return false;",
                    HttpUtility.JavaScriptStringEncode(url), RemoteWindowName, RemoteWindowFeatures));
            }
            base.AddAttributesToRender(writer);
        }
    }
}
