// Stands in for System.Web.UI.WebControls.WebParts.CatalogZone, CatalogPart,
// DeclarativeCatalogPart and PageCatalogPart of the .NET Framework, which Mono's System.Web lacks.
// In the catalog display mode the zone lists the entries of its catalog parts with check boxes (the
// declarative part offers the controls of its WebPartsTemplate, the page part the closed web parts
// of the page; entries the page doesn't authorize are left out), a list of the page's web-part
// zones and the buttons Add (the ticked entries go to the end of the chosen zone) and Close (back
// to browse mode). It renders nothing in the other modes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace System.Web.UI.WebControls.WebParts
{
    /// <summary>
    /// An entry of a catalog: a control to add as a new web part, or a closed web part.
    /// </summary>
    internal sealed class CatalogEntry
    {
        public string ID;
        public string Title;
        public Type Type;
        /// <summary>The user control's app-relative path, or the control's type name.</summary>
        public string Source;
        public string AuthorizationFilter;
        /// <summary>The closed web part to open again, or null.</summary>
        public GenericWebPart WebPart;
    }

    /// <summary>
    /// A source of web parts for a catalog zone. (Mono's Part can't be derived from outside
    /// System.Web: its constructor is internal.)
    /// </summary>
    public abstract class CatalogPart : Panel, INamingContainer
    {
        public string Title
        {
            get { return (string)ViewState["Title"] ?? String.Empty; }
            set { ViewState["Title"] = value; }
        }

        internal abstract List<CatalogEntry> GetEntries(WebPartManager manager);

        /// <summary>
        /// A new instance of a catalog entry's control: the user control at its path, else an
        /// instance of its type.
        /// </summary>
        internal static Control CreateControl(Page page, string source)
        {
            if (source.StartsWith("~/", StringComparison.Ordinal))
                return page.LoadControl(source);
            return (Control)Activator.CreateInstance(Type.GetType(source, true));
        }
    }

    /// <summary>
    /// Offers the controls declared in its WebPartsTemplate.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class DeclarativeCatalogPart : CatalogPart
    {
        private ITemplate _webPartsTemplate;

        [Browsable(false), DefaultValue(null), PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate WebPartsTemplate
        {
            get { return _webPartsTemplate; }
            set { _webPartsTemplate = value; }
        }

        /// <summary>
        /// Instantiates the template (the controls are only read, never part of the page).
        /// </summary>
        internal override List<CatalogEntry> GetEntries(WebPartManager manager)
        {
            List<CatalogEntry> entries = new List<CatalogEntry>();
            if (_webPartsTemplate == null)
                return entries;
            Control holder = new Control();
            _webPartsTemplate.InstantiateIn(holder);
            foreach (Control control in holder.Controls.Cast<Control>().ToList())
            {
                if (control is LiteralControl)
                    continue;
                GenericWebPart part = new GenericWebPart(control);
                CatalogEntry entry = new CatalogEntry();
                entry.ID = control.ID;
                entry.Title = part.Title;
                entry.Type = control.GetType();
                entry.Source = part.ChildPath ?? control.GetType().AssemblyQualifiedName;
                entry.AuthorizationFilter = part.AuthorizationFilter;
                entries.Add(entry);
            }
            return entries;
        }
    }

    /// <summary>
    /// Offers the closed web parts of the page.
    /// </summary>
    public class PageCatalogPart : CatalogPart
    {
        internal override List<CatalogEntry> GetEntries(WebPartManager manager)
        {
            List<CatalogEntry> entries = new List<CatalogEntry>();
            foreach (GenericWebPart part in manager.GetClosedWebParts())
            {
                CatalogEntry entry = new CatalogEntry();
                entry.ID = part.ID;
                entry.Title = part.Title;
                entry.Type = part.WebBrowsableObject.GetType();
                entry.Source = part.ChildPath;
                entry.AuthorizationFilter = part.AuthorizationFilter;
                entry.WebPart = part;
                entries.Add(entry);
            }
            return entries;
        }
    }

    /// <summary>
    /// Lists the entries of its catalog parts in the catalog display mode, to add them to a zone.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class CatalogZone : WebControl, INamingContainer
    {
        private const string ListIDSuffix = "List";

        private ITemplate _zoneTemplate;
        private WebPartManager _manager;
        private readonly List<CatalogPart> _catalogParts = new List<CatalogPart>();
        private readonly Dictionary<CheckBoxList, List<CatalogEntry>> _lists = new Dictionary<CheckBoxList, List<CatalogEntry>>();
        private DropDownList _zones;

        public CatalogZone() : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>
        /// The catalog parts. Instantiated once, so the parts are fields of the page.
        /// </summary>
        [Browsable(false), DefaultValue(null), PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
        public ITemplate ZoneTemplate
        {
            get { return _zoneTemplate; }
            set { _zoneTemplate = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            _manager = WebPartManager.GetCurrentWebPartManager(Page);
            if (_manager == null)
                throw new InvalidOperationException(String.Format("The zone '{0}' needs a WebPartManager before it on the page.", ID));
            if (_zoneTemplate == null)
                return;
            Control holder = new Control();
            _zoneTemplate.InstantiateIn(holder);
            _catalogParts.AddRange(holder.Controls.OfType<CatalogPart>());
        }

        /// <summary>
        /// Made on demand after the web parts are (the page catalog lists the closed ones), and
        /// made again after an Add; the lists keep no view state, so their items are always the
        /// page's current entries.
        /// </summary>
        protected override void CreateChildControls()
        {
            Controls.Clear();
            _lists.Clear();
            foreach (CatalogPart catalogPart in _catalogParts)
            {
                List<CatalogEntry> entries = catalogPart.GetEntries(_manager)
                    .Where(entry => _manager.IsAuthorized(entry.Type, entry.Source, entry.AuthorizationFilter, true)).ToList();
                CheckBoxList list = new CheckBoxList();
                list.ID = catalogPart.ID + ListIDSuffix;
                list.EnableViewState = false;
                foreach (CatalogEntry entry in entries)
                    list.Items.Add(new ListItem(entry.Title, entry.ID));
                Controls.Add(list);
                _lists.Add(list, entries);
            }
            _zones = new DropDownList();
            _zones.ID = "ddZones";
            _zones.EnableViewState = false;
            foreach (WebPartZone zone in _manager.Zones)
                _zones.Items.Add(zone.ID);
            Controls.Add(_zones);
            Controls.Add(createButton("btnAdd", "Add", btnAdd_Click));
            Controls.Add(createButton("btnClose", "Close", btnClose_Click));
        }

        private static Button createButton(string id, string text, EventHandler click)
        {
            Button button = new Button();
            button.ID = id;
            button.Text = text;
            button.CausesValidation = false;
            button.Click += click;
            return button;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (_manager.DisplayMode != WebPartManager.CatalogDisplayMode || !_manager.Personalization.IsModifiable)
                return;
            WebPartZone zone = _manager.Zones.FirstOrDefault(z => z.ID == _zones.SelectedValue);
            if (zone == null)
                return;
            foreach (KeyValuePair<CheckBoxList, List<CatalogEntry>> list in _lists)
                foreach (ListItem item in list.Key.Items)
                    if (item.Selected)
                        _manager.AddWebPart(list.Value.First(entry => entry.ID == item.Value), zone, zone.WebParts.Count);
            ChildControlsCreated = false;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (_manager.DisplayMode == WebPartManager.CatalogDisplayMode)
                _manager.DisplayMode = WebPartManager.BrowseDisplayMode;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (_manager.DisplayMode != WebPartManager.CatalogDisplayMode)
                return;
            base.Render(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 0; i < _catalogParts.Count; i++)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "catalogPart");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderBeginTag(HtmlTextWriterTag.H3);
                writer.WriteEncodedText(_catalogParts[i].Title.Length > 0 ? _catalogParts[i].Title : _catalogParts[i].ID);
                writer.RenderEndTag();
                Controls[i].RenderControl(writer);
                writer.RenderEndTag();
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "catalogZoneButtons");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = _catalogParts.Count; i < Controls.Count; i++)
                Controls[i].RenderControl(writer);
            writer.RenderEndTag();
        }
    }
}
