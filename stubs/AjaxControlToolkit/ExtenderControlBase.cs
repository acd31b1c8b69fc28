// Stands in for the AjaxControlToolkit (not served by any registry): the common base of the
// toolkit's extenders the portal declares (ModalPopupExtender, PopupControlExtender,
// CollapsiblePanelExtender, SlideShowExtender). Here an extender is a plain server control that
// names the controls it works on by ID, keeps its client state (shown, collapsed) in a hidden field
// that posts back under its UniqueID, and drives the page through inline onclick handlers and
// styles it writes on those controls; a script goes through the ScriptManager only where the
// code needs one. No client behaviour library is loaded.
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Base of the extenders: the target control's ID, finding controls by ID the way the toolkit
    /// does (the extender's naming container first, then the ones above it), and a client state
    /// string that is written into a hidden field and read back on postback.
    /// </summary>
    public abstract class ExtenderControlBase : Control, IPostBackDataHandler
    {
        #region Properties

        /// <summary>
        /// Gets or sets the ID of the control the extender works on.
        /// </summary>
        [IDReferenceProperty]
        public string TargetControlID
        {
            get { return (string)ViewState["TargetControlID"] ?? string.Empty; }
            set { ViewState["TargetControlID"] = value; }
        }

        /// <summary>
        /// Gets or sets whether the extender works on its controls (true by default); a disabled
        /// extender changes nothing on the page.
        /// </summary>
        public bool Enabled
        {
            get { return (bool?)ViewState["Enabled"] ?? true; }
            set { ViewState["Enabled"] = value; }
        }

        /// <summary>
        /// Gets the target control. Throws when TargetControlID is blank or names no control.
        /// </summary>
        protected Control TargetControl
        {
            get
            {
                if (string.IsNullOrEmpty(TargetControlID))
                    throw new InvalidOperationException(string.Format("The TargetControlID property of '{0}' can't be blank.", ID));
                return FindControlByID(TargetControlID, "TargetControlID");
            }
        }

        /// <summary>
        /// Gets the client ID of the hidden field that carries the client state.
        /// </summary>
        protected string ClientStateFieldID
        {
            get { return ClientID + "_ClientState"; }
        }

        #endregion

        #region Client state

        /// <summary>
        /// Returns the state to write into the hidden field, or null when the extender keeps none.
        /// </summary>
        protected virtual string SaveClientState()
        {
            return null;
        }

        /// <summary>
        /// Takes the state posted back from the hidden field.
        /// </summary>
        protected virtual void LoadClientState(string clientState)
        {
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string clientState = postCollection[postDataKey];
            if (clientState != null)
                LoadClientState(clientState);
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        /// <summary>
        /// Writes the hidden client state field, if the extender keeps state.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            string clientState = SaveClientState();
            if (clientState == null || !Enabled)
                return;
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientStateFieldID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, clientState);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Finds the control with the specified ID in the extender's naming container or, failing
        /// that, in the naming containers above it. Throws when there is none.
        /// </summary>
        protected Control FindControlByID(string id, string propertyName)
        {
            if (string.IsNullOrEmpty(id)) throw new ArgumentNullException("id", "id can't be null or empty");

            for (Control container = NamingContainer; container != null; container = container.NamingContainer)
            {
                Control control = container.FindControl(id);
                if (control != null)
                    return control;
            }
            throw new InvalidOperationException(string.Format(
                "The {0} of '{1}' is not valid: a control with ID '{2}' could not be found.", propertyName, ID, id));
        }

        /// <summary>
        /// Adds a client click handler to the control: OnClientClick for the button controls,
        /// the onclick attribute for any other web or HTML control.
        /// </summary>
        protected static void AddClientClick(Control control, string script)
        {
            if (control == null) throw new ArgumentNullException("control", "control can't be null");

            if (control is Button)
                ((Button)control).OnClientClick = script;
            else if (control is LinkButton)
                ((LinkButton)control).OnClientClick = script;
            else if (control is ImageButton)
                ((ImageButton)control).OnClientClick = script;
            else
                GetAttributes(control)["onclick"] = script;
        }

        /// <summary>
        /// Sets an inline style of a web or HTML control.
        /// </summary>
        protected static void SetStyle(Control control, string name, string value)
        {
            if (control == null) throw new ArgumentNullException("control", "control can't be null");

            if (control is WebControl)
                ((WebControl)control).Style[name] = value;
            else if (control is HtmlControl)
                ((HtmlControl)control).Style[name] = value;
            else
                throw new InvalidOperationException(string.Format(
                    "Control '{0}' writes no element of its own, so it can't be shown or hidden.", control.ID));
        }

        /// <summary>
        /// Returns the attributes of a web or HTML control.
        /// </summary>
        private static AttributeCollection GetAttributes(Control control)
        {
            if (control is WebControl)
                return ((WebControl)control).Attributes;
            if (control is HtmlControl)
                return ((HtmlControl)control).Attributes;
            throw new InvalidOperationException(string.Format(
                "Control '{0}' writes no element of its own, so it can't take a client handler.", control.ID));
        }

        /// <summary>
        /// Registers a script to run when the page (or the update panel holding the extender)
        /// has loaded: through the ScriptManager when the page has one, so that it also runs after
        /// a partial postback, else through the page's ClientScript.
        /// </summary>
        protected void RegisterStartupScript(string key, string script)
        {
            if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key", "key can't be null or empty");
            if (script == null) throw new ArgumentNullException("script", "script can't be null");

            if (ScriptManager.GetCurrent(Page) != null)
                ScriptManager.RegisterStartupScript(this, GetType(), key, script, true);
            else
                Page.ClientScript.RegisterStartupScript(GetType(), key, script, true);
        }

        /// <summary>
        /// Returns the text as a single-quoted JavaScript string literal.
        /// </summary>
        protected static string ToJavaScriptString(string text)
        {
            return "'" + HttpUtility.JavaScriptStringEncode(text ?? string.Empty) + "'";
        }

        #endregion
    }
}
