using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web.UI;

namespace zalnoRo.WebControls {
    /// <summary>
    /// Captcha the visitor never sees: a text field moved off screen that people leave empty and
    /// form-filling robots fill in. It is one of the page's validators, so Page.IsValid is false
    /// when the field comes back with any text.
    /// </summary>
    public class InvisibleCaptcha : Control, IValidator, IPostBackDataHandler {

        private bool _isValid = true;
        private string _postedValue;

        #region Editor properties

        /// <summary>Message given (for example to a ValidationSummary) when the trap field was filled in.</summary>
        [Category("Appearance"),
        Description("Message given when the trap field was filled in."),
        DefaultValue(""),
        ]
        public string ErrorMessage {
            get {
                string o = (string)ViewState["ErrorMessage"];
                if (o != null)
                    return o;
                return string.Empty;
            }
            set {
                ViewState["ErrorMessage"] = value;
            }
        }

        #endregion

        /// <summary>False after Validate when the trap field was posted with text.</summary>
        [Browsable(false)]
        public bool IsValid {
            get { return _isValid; }
            set { _isValid = value; }
        }

        /// <summary>
        /// A hidden control (or one inside a hidden container) was not on the form, so it does
        /// not judge the post.
        /// </summary>
        public void Validate() {
            _isValid = !Visible || string.IsNullOrEmpty(_postedValue);
        }

        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            if (Page != null)
                Page.Validators.Add(this);
        }

        protected override void OnUnload(EventArgs e) {
            if (Page != null)
                Page.Validators.Remove(this);
            base.OnUnload(e);
        }

        /// <summary>
        /// Renders the trap: a text input named after UniqueID, placed off screen rather than
        /// display:none (robots skip fields they can tell are hidden), out of the tab order and
        /// without autocomplete, so neither a person nor the browser fills it.
        /// </summary>
        protected override void Render(HtmlTextWriter writer) {
            writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Left, "-10000px");
            writer.AddAttribute("aria-hidden", "true");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, string.Empty);
            writer.AddAttribute(HtmlTextWriterAttribute.Tabindex, "-1");
            writer.AddAttribute(HtmlTextWriterAttribute.AutoComplete, "off");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            writer.RenderEndTag();
        }

        #region IPostBackDataHandler Members

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection) {
            _postedValue = postCollection[postDataKey];
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent() {
        }

        #endregion
    }
}
