// Stands in for the AjaxControlToolkit's PopupControlExtender (the toolkit is not served by any
// registry). listEditFormFields (099) closes its popup from the server with Cancel(), and
// PayPalButton (116) reopens its popup in the browser with $find(ClientID).showPopup(). Here
// clicking the target control shows or hides the popup control just below it, Cancel() writes
// it hidden, the hidden state field carries the browser's state back, and where the page has a
// ScriptManager a client component with the extender's ClientID and showPopup()/hidePopup() is
// registered for $find.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Shows a control as a popup below its target control.
    /// </summary>
    public class PopupControlExtender : ExtenderControlBase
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
        /// Gets whether the popup is shown: cleared by Cancel, and set by the browser's last state
        /// on postback.
        /// </summary>
        private bool Shown
        {
            get { return (bool?)ViewState["Shown"] ?? false; }
            set { ViewState["Shown"] = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Closes the popup when the page (or its update panel) is written.
        /// </summary>
        public void Cancel()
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
        /// Writes the popup's visibility on the popup control, the toggle on the target control,
        /// and registers the client component for $find.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!Enabled)
                return;

            if (string.IsNullOrEmpty(PopupControlID))
                throw new InvalidOperationException(string.Format("The PopupControlID property of '{0}' can't be blank.", ID));
            Control popup = FindControlByID(PopupControlID, "PopupControlID");
            Control target = TargetControl;
            SetStyle(popup, "position", "absolute");
            SetStyle(popup, "z-index", "10000");
            SetStyle(popup, "display", Shown ? "block" : "none");

            string show = GetShowScript(popup, target);
            string hide = GetHideScript(popup);
            AddClientClick(target, string.Format(
                "if(document.getElementById({0}).style.display=='none'){{{1}}}else{{{2}}}return false;",
                ToJavaScriptString(popup.ClientID), show, hide));

            if (ScriptManager.GetCurrent(Page) != null)
            {
                // A component of the same ID left by an earlier partial postback is replaced.
                RegisterStartupScript("PopupControl_" + ClientID, string.Format(
                    "(function(){{if(typeof(Sys)==='undefined'||!Sys.Application||!Sys.Component)return;" +
                    "var old=Sys.Application.findComponent({0});if(old)old.dispose();" +
                    "var c=new Sys.Component();c.set_id({0});" +
                    "c.showPopup=function(){{{1}}};c.hidePopup=function(){{{2}}};" +
                    "Sys.Application.addComponent(c);}})();",
                    ToJavaScriptString(ClientID), show, hide));
            }
        }

        /// <summary>
        /// Returns the script that places the popup below the target and shows it.
        /// </summary>
        private string GetShowScript(Control popup, Control target)
        {
            return string.Format(
                "var p=document.getElementById({0}),t=document.getElementById({1}),r=t.getBoundingClientRect();" +
                "p.style.left=(r.left+window.pageXOffset)+'px';p.style.top=(r.bottom+window.pageYOffset)+'px';" +
                "p.style.display='block';document.getElementById({2}).value='true';",
                ToJavaScriptString(popup.ClientID), ToJavaScriptString(target.ClientID), ToJavaScriptString(ClientStateFieldID));
        }

        /// <summary>
        /// Returns the script that hides the popup.
        /// </summary>
        private string GetHideScript(Control popup)
        {
            return string.Format(
                "document.getElementById({0}).style.display='none';document.getElementById({1}).value='false';",
                ToJavaScriptString(popup.ClientID), ToJavaScriptString(ClientStateFieldID));
        }

        #endregion
    }
}
