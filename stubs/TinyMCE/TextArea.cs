// Stands in for Moxiecode's TinyMCE .NET package (Moxiecode.TinyMCE.Web.TextArea; not served by
// any registry). The portal's HTML editor user controls (146, 147, 148, 201, 243 through
// HtmlEditorUserControl in 281) read and write the editor's text through Value, set Width, and
// pass editor settings (the CSS files shown in the editor, the editor language) through
// Attributes.Add. Here the control is a plain text box for HTML: it writes
// <textarea name="UniqueID"> holding the HTML-encoded value, takes the posted text back as Value
// (kept in view state while nothing is posted), and keeps the settings in Attributes for the
// editor script; as no editor script is loaded, they are not written into the page.
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Moxiecode.TinyMCE.Web
{
    /// <summary>
    /// A multi-line text box holding HTML; its Attributes are the editor's settings.
    /// </summary>
    [ValidationProperty("Value")]
    [ControlValueProperty("Value")]
    [DefaultProperty("Value")]
    public class TextArea : WebControl, IPostBackDataHandler
    {
        #region Constructors

        public TextArea()
            : base(HtmlTextWriterTag.Textarea)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the text (HTML) of the editor; never null.
        /// </summary>
        public string Value
        {
            get { return (string)ViewState["Value"] ?? string.Empty; }
            set { ViewState["Value"] = value; }
        }

        #endregion

        #region Postback

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || posted == Value)
                return false;
            Value = posted;
            return true;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Writes the id, name, class, size and inline style of the text area; the editor settings
        /// in Attributes are left out.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            if (!Enabled)
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            if (!string.IsNullOrEmpty(ToolTip))
                writer.AddAttribute(HtmlTextWriterAttribute.Title, ToolTip);
            if (ControlStyleCreated)
                ControlStyle.AddAttributesToRender(writer, this);
            foreach (string key in Style.Keys)
                writer.AddStyleAttribute(key, Style[key]);
        }

        /// <summary>
        /// Writes the HTML-encoded value directly after the opening tag.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write(HttpUtility.HtmlEncode(Value));
        }

        #endregion
    }
}
