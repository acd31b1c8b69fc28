// Stands in for the AjaxControlToolkit's CollapsiblePanelExtender (the toolkit is not served by any
// registry). BasicSettings (009), editFormField (047), editMetaTags (050) and listClassifieds (093)
// declare one over a content panel, with a header panel and an expand image beside it; their code
// sets nothing on it. Here the target panel is written collapsed (hidden) or expanded as Collapsed
// says, clicking the collapse control hides it and clicking the expand control shows it (one
// control for both toggles), the image control shows the collapsed or expanded image, and the
// hidden state field carries the browser's state back on postback.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Collapses and expands its target panel on clicks of other controls.
    /// </summary>
    public class CollapsiblePanelExtender : ExtenderControlBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets the ID of the control whose click collapses the panel.
        /// </summary>
        [IDReferenceProperty]
        public string CollapseControlID
        {
            get { return (string)ViewState["CollapseControlID"] ?? string.Empty; }
            set { ViewState["CollapseControlID"] = value; }
        }

        /// <summary>
        /// Gets or sets the ID of the control whose click expands the panel.
        /// </summary>
        [IDReferenceProperty]
        public string ExpandControlID
        {
            get { return (string)ViewState["ExpandControlID"] ?? string.Empty; }
            set { ViewState["ExpandControlID"] = value; }
        }

        /// <summary>
        /// Gets or sets the ID of the image that shows the panel's state (optional).
        /// </summary>
        [IDReferenceProperty]
        public string ImageControlID
        {
            get { return (string)ViewState["ImageControlID"] ?? string.Empty; }
            set { ViewState["ImageControlID"] = value; }
        }

        /// <summary>
        /// Gets or sets the URL of the image shown while the panel is collapsed.
        /// </summary>
        [UrlProperty]
        public string CollapsedImage
        {
            get { return (string)ViewState["CollapsedImage"] ?? string.Empty; }
            set { ViewState["CollapsedImage"] = value; }
        }

        /// <summary>
        /// Gets or sets the URL of the image shown while the panel is expanded.
        /// </summary>
        [UrlProperty]
        public string ExpandedImage
        {
            get { return (string)ViewState["ExpandedImage"] ?? string.Empty; }
            set { ViewState["ExpandedImage"] = value; }
        }

        /// <summary>
        /// Gets or sets whether the panel is collapsed; on postback it takes the browser's state.
        /// </summary>
        public bool Collapsed
        {
            get { return (bool?)ViewState["Collapsed"] ?? false; }
            set { ViewState["Collapsed"] = value; }
        }

        #endregion

        #region Client state and rendering

        protected override string SaveClientState()
        {
            return Collapsed ? "true" : "false";
        }

        protected override void LoadClientState(string clientState)
        {
            Collapsed = clientState == "true";
        }

        /// <summary>
        /// Writes the panel's visibility and the click handlers of the collapse and expand
        /// controls.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            Control panel = TargetControl;
            SetStyle(panel, "display", Collapsed ? "none" : "block");
            if (!string.IsNullOrEmpty(ImageControlID))
            {
                Image image = FindControlByID(ImageControlID, "ImageControlID") as Image;
                if (image == null)
                    throw new InvalidOperationException(string.Format("The ImageControlID of '{0}' must name an Image or ImageButton.", ID));
                string url = Collapsed ? CollapsedImage : ExpandedImage;
                if (!string.IsNullOrEmpty(url))
                    image.ImageUrl = url;
            }

            if (!string.IsNullOrEmpty(CollapseControlID) && CollapseControlID == ExpandControlID)
            {
                AddClientClick(FindControlByID(CollapseControlID, "CollapseControlID"), string.Format(
                    "if(document.getElementById({0}).style.display=='none'){{{1}}}else{{{2}}}return false;",
                    ToJavaScriptString(panel.ClientID), GetDisplayScript(panel, false), GetDisplayScript(panel, true)));
                return;
            }
            if (!string.IsNullOrEmpty(CollapseControlID))
                AddClientClick(FindControlByID(CollapseControlID, "CollapseControlID"), GetDisplayScript(panel, true) + "return false;");
            if (!string.IsNullOrEmpty(ExpandControlID))
                AddClientClick(FindControlByID(ExpandControlID, "ExpandControlID"), GetDisplayScript(panel, false) + "return false;");
        }

        /// <summary>
        /// Returns the script that collapses or expands the panel and keeps the state field in step.
        /// </summary>
        private string GetDisplayScript(Control panel, bool collapse)
        {
            string script = string.Format(
                "document.getElementById({0}).style.display='{1}';document.getElementById({2}).value='{3}';",
                ToJavaScriptString(panel.ClientID), collapse ? "none" : "block", ToJavaScriptString(ClientStateFieldID),
                collapse ? "true" : "false");
            string url = collapse ? CollapsedImage : ExpandedImage;
            if (!string.IsNullOrEmpty(ImageControlID) && !string.IsNullOrEmpty(url))
                script += string.Format("document.getElementById({0}).src={1};",
                    ToJavaScriptString(FindControlByID(ImageControlID, "ImageControlID").ClientID), ToJavaScriptString(ResolveClientUrl(url)));
            return script;
        }

        #endregion
    }
}
