// Stands in for the AjaxControlToolkit's ModalPopupExtender (the toolkit is not served by any
// registry). Category (014) and ddSiteTemplate (038) open and close their popup panels from the
// server with Show() and Hide(). Here the popup control is written shown (fixed in the middle of
// the window over a grey background) or hidden as the extender's state says; clicking the target
// control shows it and clicking the OK control hides it, in the browser, and the hidden state
// field carries what the user did back to the server, so the popup stays as it was across a
// postback that doesn't change it.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Shows a control as a modal popup over the page.
    /// </summary>
    public class ModalPopupExtender : ExtenderControlBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets the ID of the control shown as the popup.
        /// </summary>
        [IDReferenceProperty]
        public string PopupControlID
        {
            get { return (string)ViewState["PopupControlID"] ?? string.Empty; }
            set { ViewState["PopupControlID"] = value; }
        }

        /// <summary>
        /// Gets or sets the ID of the control that closes the popup in the browser (optional).
        /// </summary>
        [IDReferenceProperty]
        public string OkControlID
        {
            get { return (string)ViewState["OkControlID"] ?? string.Empty; }
            set { ViewState["OkControlID"] = value; }
        }

        /// <summary>
        /// Gets whether the popup is shown: set by Show and Hide, and by the browser's last state
        /// on postback.
        /// </summary>
        private bool Shown
        {
            get { return (bool?)ViewState["Shown"] ?? false; }
            set { ViewState["Shown"] = value; }
        }

        private string BackgroundID
        {
            get { return ClientID + "_background"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the popup when the page (or its update panel) is written.
        /// </summary>
        public void Show()
        {
            Shown = true;
        }

        /// <summary>
        /// Hides the popup when the page (or its update panel) is written.
        /// </summary>
        public void Hide()
        {
            Shown = false;
        }

        #endregion

        #region Client state and rendering

        protected override string SaveClientState()
        {
            return Shown ? "true" : "false";
        }

        protected override void LoadClientState(string clientState)
        {
            Shown = clientState == "true";
        }

        /// <summary>
        /// Writes the popup's position and visibility on the popup control and the show and hide
        /// handlers on the target and OK controls.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (string.IsNullOrEmpty(PopupControlID))
                throw new InvalidOperationException(string.Format("The PopupControlID property of '{0}' can't be blank.", ID));
            Control popup = FindControlByID(PopupControlID, "PopupControlID");
            SetStyle(popup, "position", "fixed");
            SetStyle(popup, "left", "50%");
            SetStyle(popup, "top", "50%");
            SetStyle(popup, "transform", "translate(-50%,-50%)");
            SetStyle(popup, "z-index", "10001");
            SetStyle(popup, "display", Shown ? "block" : "none");

            AddClientClick(TargetControl, GetDisplayScript(popup, true));
            if (!string.IsNullOrEmpty(OkControlID))
                AddClientClick(FindControlByID(OkControlID, "OkControlID"), GetDisplayScript(popup, false));
        }

        /// <summary>
        /// Writes the grey background and the state field.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, BackgroundID);
            writer.AddStyleAttribute("position", "fixed");
            writer.AddStyleAttribute("left", "0");
            writer.AddStyleAttribute("top", "0");
            writer.AddStyleAttribute("width", "100%");
            writer.AddStyleAttribute("height", "100%");
            writer.AddStyleAttribute("background-color", "#000");
            writer.AddStyleAttribute("opacity", "0.5");
            writer.AddStyleAttribute("z-index", "10000");
            writer.AddStyleAttribute("display", Shown ? "block" : "none");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();

            base.Render(writer);
        }

        /// <summary>
        /// Returns the onclick script that shows or hides the popup and its background and keeps
        /// the state field in step; it returns false so the clicked control doesn't post back.
        /// </summary>
        private string GetDisplayScript(Control popup, bool show)
        {
            string display = show ? "'block'" : "'none'";
            return string.Format(
                "document.getElementById({0}).style.display={3};document.getElementById({1}).style.display={3};document.getElementById({2}).value='{4}';return false;",
                ToJavaScriptString(popup.ClientID), ToJavaScriptString(BackgroundID), ToJavaScriptString(ClientStateFieldID),
                display, show ? "true" : "false");
        }

        #endregion
    }
}
