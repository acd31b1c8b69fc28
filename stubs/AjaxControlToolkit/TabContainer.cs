// Stands in for the AjaxControlToolkit's TabContainer and TabPanel (the toolkit is not served by
// any registry). headerInfo (083) sets ActiveTabIndex to show the text or the image tab and reads
// it back to learn which one the user kept; PayPalButton (116) reads it to learn whether the user
// filled in the button form or pasted PayPal code. Here the container writes a header link per
// panel and all the panels, only the active one shown; clicking a header shows its panel in the
// browser and writes its index into a hidden field that posts back under the container's
// UniqueID, so ActiveTabIndex on postback is the tab the user left active.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// A set of tab panels of which one is shown at a time.
    /// </summary>
    [ParseChildren(false)]
    [PersistChildren(true)]
    public class TabContainer : WebControl, INamingContainer, IPostBackDataHandler
    {
        #region Constructors

        public TabContainer()
            : base(HtmlTextWriterTag.Div)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the index of the shown panel (0 by default); on postback it is the one the
        /// user left shown.
        /// </summary>
        public int ActiveTabIndex
        {
            get { return (int?)ViewState["ActiveTabIndex"] ?? 0; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value", "ActiveTabIndex can't be negative");
                ViewState["ActiveTabIndex"] = value;
            }
        }

        /// <summary>
        /// Gets the panels in order.
        /// </summary>
        private List<TabPanel> Tabs
        {
            get
            {
                var tabs = new List<TabPanel>();
                foreach (Control control in Controls)
                {
                    if (control is TabPanel)
                        tabs.Add((TabPanel)control);
                }
                return tabs;
            }
        }

        private string ActiveTabFieldID
        {
            get { return ClientID + "_ActiveTabIndex"; }
        }

        #endregion

        #region Parsing

        /// <summary>
        /// Takes the TabPanel tags of the markup; white space between them is dropped.
        /// </summary>
        protected override void AddParsedSubObject(object obj)
        {
            if (obj is TabPanel)
            {
                Controls.Add((TabPanel)obj);
                return;
            }
            if (obj is LiteralControl && ((LiteralControl)obj).Text.Trim().Length == 0)
                return;
            throw new HttpParseException("A TabContainer can hold only TabPanel controls.");
        }

        #endregion

        #region Postback

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            int index;
            if (int.TryParse(postCollection[postDataKey], NumberStyles.Integer, CultureInfo.InvariantCulture, out index) && index >= 0)
                ActiveTabIndex = index;
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Writes the hidden active tab field, the header links and the panels.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            List<TabPanel> tabs = Tabs;
            int active = Math.Min(ActiveTabIndex, Math.Max(tabs.Count - 1, 0));

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ActiveTabFieldID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, active.ToString(CultureInfo.InvariantCulture));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "ajax__tab_header");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < tabs.Count; i++)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Id, GetHeaderID(i));
                writer.AddAttribute(HtmlTextWriterAttribute.Class, i == active ? "ajax__tab_active" : "ajax__tab");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, GetSelectScript(tabs, i));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.WriteEncodedText(tabs[i].HeaderText);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "ajax__tab_body");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < tabs.Count; i++)
            {
                tabs[i].Active = i == active;
                tabs[i].RenderControl(writer);
            }
            writer.RenderEndTag();
        }

        private string GetHeaderID(int index)
        {
            return ClientID + "_tab" + index.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the onclick script of a header link: shows its panel, hides the others and
        /// writes the index into the hidden field.
        /// </summary>
        private string GetSelectScript(List<TabPanel> tabs, int index)
        {
            var headers = new List<string>();
            var panels = new List<string>();
            for (int i = 0; i < tabs.Count; i++)
            {
                headers.Add("'" + GetHeaderID(i) + "'");
                panels.Add("'" + tabs[i].ClientID + "'");
            }
            return string.Format(
                "var h=[{0}],p=[{1}];for(var i=0;i<p.length;i++){{document.getElementById(p[i]).style.display=i=={2}?'block':'none';" +
                "document.getElementById(h[i]).className=i=={2}?'ajax__tab_active':'ajax__tab';}}" +
                "document.getElementById('{3}').value='{2}';return false;",
                string.Join(",", headers.ToArray()), string.Join(",", panels.ToArray()), index, ActiveTabFieldID);
        }

        #endregion
    }

    /// <summary>
    /// One panel of a TabContainer: a header text and the content template, which is built once
    /// when the panel is initialized (so the page's fields for the controls in it are set).
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class TabPanel : WebControl, INamingContainer
    {
        #region Fields

        private ITemplate _contentTemplate;

        #endregion

        #region Constructors

        public TabPanel()
            : base(HtmlTextWriterTag.Div)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the text of the panel's header link.
        /// </summary>
        [Localizable(true)]
        public string HeaderText
        {
            get { return (string)ViewState["HeaderText"] ?? string.Empty; }
            set { ViewState["HeaderText"] = value; }
        }

        /// <summary>
        /// Gets or sets the panel's content.
        /// </summary>
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateInstance(TemplateInstance.Single)]
        public ITemplate ContentTemplate
        {
            get { return _contentTemplate; }
            set { _contentTemplate = value; }
        }

        /// <summary>
        /// Set by the container before writing: whether this panel is the shown one.
        /// </summary>
        internal bool Active { get; set; }

        #endregion

        #region Events and rendering

        protected override void OnInit(EventArgs e)
        {
            if (_contentTemplate != null)
                _contentTemplate.InstantiateIn(this);
            base.OnInit(e);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // The container's header links find the panel by its client ID, so it is written even
            // when the markup gives the panel no ID.
            if (ID == null)
                writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            base.AddAttributesToRender(writer);
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, Active ? "block" : "none");
        }

        #endregion
    }
}
