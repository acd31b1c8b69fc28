// Stands in for System.Web.UI.WebControls.WebParts.WebPartZone of the .NET Framework, which
// Mono's System.Web lacks. The controls of its ZoneTemplate become the zone's static web parts
// (the template is instantiated once, so they are fields of the page). It renders a div with its
// shown web parts in order; with a chrome, each part sits in a table "WebPart_{ID}" whose first
// row is the title and, where the page may be designed, the verbs: edit, close, delete (dynamic
// parts), move up and down. The verbs post back to the zone as "edit:ID", "close:ID",
// "delete:ID" and "drag:ID:index"; they are ignored for users who may not modify the page.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace System.Web.UI.WebControls.WebParts
{
    /// <summary>
    /// A zone of web parts.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class WebPartZone : WebControl, INamingContainer, IPostBackEventHandler
    {
        private ITemplate _zoneTemplate;
        private WebPartManager _manager;

        public WebPartZone() : base(HtmlTextWriterTag.Div)
        {
        }

        #region Properties

        [Browsable(false), DefaultValue(null), PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
        public ITemplate ZoneTemplate
        {
            get { return _zoneTemplate; }
            set { _zoneTemplate = value; }
        }

        /// <summary>
        /// The chrome of the zone's parts: None renders the parts alone, any other a title bar.
        /// </summary>
        [DefaultValue(PartChromeType.Default)]
        public PartChromeType PartChromeType
        {
            get
            {
                object value = ViewState["PartChromeType"];
                return value == null ? PartChromeType.Default : (PartChromeType)value;
            }
            set { ViewState["PartChromeType"] = value; }
        }

        [DefaultValue(Orientation.Vertical)]
        public Orientation LayoutOrientation
        {
            get
            {
                object value = ViewState["LayoutOrientation"];
                return value == null ? Orientation.Vertical : (Orientation)value;
            }
            set { ViewState["LayoutOrientation"] = value; }
        }

        /// <summary>
        /// The shown web parts of the zone, in order.
        /// </summary>
        public WebPartCollection WebParts
        {
            get { return _manager == null ? new WebPartCollection() : _manager.GetWebPartsForZone(this); }
        }

        #endregion

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            _manager = WebPartManager.GetCurrentWebPartManager(Page);
            if (_manager == null)
                throw new InvalidOperationException(String.Format("The zone '{0}' needs a WebPartManager before it on the page.", ID));
            _manager.RegisterZone(this);
            if (_zoneTemplate == null)
                return;
            Control holder = new Control();
            _zoneTemplate.InstantiateIn(holder);
            foreach (Control control in holder.Controls.Cast<Control>().ToList())
                if (!(control is LiteralControl))
                    _manager.AddStaticWebPart(this, control);
        }

        #region Verbs

        /// <summary>
        /// Whether the verbs are offered: the page is in edit mode and the user may modify it.
        /// </summary>
        private bool showVerbs
        {
            get { return _manager.DisplayMode == WebPartManager.EditDisplayMode && _manager.Personalization.IsModifiable; }
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            if (String.IsNullOrEmpty(eventArgument) || !_manager.DisplayMode.AllowPageDesign || !_manager.Personalization.IsModifiable)
                return;
            string[] parts = eventArgument.Split(':');
            GenericWebPart part = parts.Length > 1 ? _manager.FindShownWebPart(parts[1]) : null;
            if (part == null)
                return;
            int index;
            switch (parts[0])
            {
                case "edit":
                    if (_manager.DisplayMode == WebPartManager.EditDisplayMode)
                        _manager.BeginWebPartEditing(part);
                    break;
                case "close":
                    _manager.CloseWebPart(part);
                    break;
                case "delete":
                    if (!_manager.IsStatic(part))
                        _manager.DeleteWebPart(part);
                    break;
                case "drag":
                    if (parts.Length > 2 && Int32.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
                        _manager.MoveWebPart(part, this, index);
                    break;
            }
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Mono's WebControl.Render hands the rendering to the adapter, whose default rendering
        /// comes back here: the zone renders itself without asking the adapter again.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            RenderBeginTag(writer);
            RenderContents(writer);
            RenderEndTag(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            WebPartCollection parts = WebParts;
            for (int i = 0; i < parts.Count; i++)
            {
                if (PartChromeType == PartChromeType.None)
                    parts[i].RenderControl(writer);
                else
                    renderChrome(writer, (GenericWebPart)parts[i], i, parts.Count);
            }
        }

        private void renderChrome(HtmlTextWriter writer, GenericWebPart part, int index, int count)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "WebPart_" + part.ID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, part == _manager.SelectedWebPart ? "webPart webPartSelected" : "webPart");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "webPartTitle");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.WriteEncodedText(part.Title);
            writer.RenderEndTag();
            if (showVerbs)
            {
                renderVerb(writer, "edit:" + part.ID, "Edit");
                renderVerb(writer, "close:" + part.ID, "Close");
                if (!_manager.IsStatic(part))
                    renderVerb(writer, "delete:" + part.ID, "Delete");
                if (index > 0)
                    renderVerb(writer, "drag:" + part.ID + ":" + (index - 1).ToString(CultureInfo.InvariantCulture), "Move up");
                if (index < count - 1)
                    renderVerb(writer, "drag:" + part.ID + ":" + (index + 1).ToString(CultureInfo.InvariantCulture), "Move down");
            }
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "webPartContent");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            part.RenderControl(writer);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        private void renderVerb(HtmlTextWriter writer, string argument, string text)
        {
            writer.Write(" ");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "webPartVerb");
            writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, argument));
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.WriteEncodedText(text);
            writer.RenderEndTag();
        }

        #endregion
    }
}
