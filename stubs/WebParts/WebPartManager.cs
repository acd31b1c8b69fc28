// Stands in for System.Web.UI.WebControls.WebParts.WebPartManager of the .NET Framework, which
// Mono's System.Web lacks (with WebPartDisplayMode, WebPartDisplayModeEventArgs/-Handler and
// WebPartCollection). The manager keeps the web parts of its page: the controls declared in the
// zones' templates (static parts) and the ones added from a catalog (dynamic parts), each hosted by
// a GenericWebPart, with its zone, its place in the zone, whether it is closed and its
// [Personalizable] property values. That state is loaded from and saved through the configured
// PersonalizationProvider (see WebPartPersonalization), in the shared scope only: whoever may
// modify it (the provider says who) changes the page for everybody. Display modes Browse, Edit and
// Catalog; the selected web part is handed to the page's editor zones. The manager renders nothing:
// the zones render the parts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Web.UI.WebControls.WebParts
{
    /// <summary>
    /// A display mode of the page's web parts.
    /// </summary>
    public sealed class WebPartDisplayMode
    {
        private readonly string _name;
        private readonly bool _allowPageDesign;

        internal WebPartDisplayMode(string name, bool allowPageDesign)
        {
            _name = name;
            _allowPageDesign = allowPageDesign;
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Whether parts can be edited, moved, closed and added in this mode; only users who may
        /// modify the personalization enter such a mode.
        /// </summary>
        public bool AllowPageDesign
        {
            get { return _allowPageDesign; }
        }
    }

    public class WebPartDisplayModeEventArgs : EventArgs
    {
        private readonly WebPartDisplayMode _oldDisplayMode;

        public WebPartDisplayModeEventArgs(WebPartDisplayMode oldDisplayMode)
        {
            _oldDisplayMode = oldDisplayMode;
        }

        public WebPartDisplayMode OldDisplayMode
        {
            get { return _oldDisplayMode; }
        }
    }

    public delegate void WebPartDisplayModeEventHandler(object sender, WebPartDisplayModeEventArgs e);

    /// <summary>
    /// A read-only list of web parts.
    /// </summary>
    public sealed class WebPartCollection : ReadOnlyCollectionBase
    {
        public WebPartCollection()
        {
        }

        public WebPartCollection(ICollection webParts)
        {
            if (webParts == null) throw new ArgumentNullException("webParts", "webParts can't be null");
            InnerList.AddRange(webParts);
        }

        public WebPart this[int index]
        {
            get { return (WebPart)InnerList[index]; }
        }
    }

    /// <summary>
    /// Keeps the web parts of the page, their zones, order and personalized properties, and the
    /// display mode.
    /// </summary>
    public class WebPartManager : Control, INamingContainer
    {
        public static readonly WebPartDisplayMode BrowseDisplayMode = new WebPartDisplayMode("Browse", false);
        public static readonly WebPartDisplayMode EditDisplayMode = new WebPartDisplayMode("Edit", true);
        public static readonly WebPartDisplayMode CatalogDisplayMode = new WebPartDisplayMode("Catalog", true);

        private const string DynamicIDPrefix = "wp";

        private static readonly object EventDisplayModeChanged = new object();
        private static readonly object EventSelectedWebPartChanged = new object();
        private static readonly object EventAuthorizeWebPart = new object();

        private readonly List<WebPartZone> _zones = new List<WebPartZone>();
        private readonly List<EditorZoneBase> _editorZones = new List<EditorZoneBase>();
        private readonly List<GenericWebPart> _parts = new List<GenericWebPart>();
        private readonly Dictionary<GenericWebPart, PartState> _states = new Dictionary<GenericWebPart, PartState>();
        private List<PartState> _savedStates = new List<PartState>();
        private WebPartPersonalization _personalization;
        private WebPartDisplayMode _displayMode = BrowseDisplayMode;
        private GenericWebPart _selectedWebPart;
        private string _loadedState;

        #region Properties

        /// <summary>
        /// The manager of the page, or null when it has none.
        /// </summary>
        public static WebPartManager GetCurrentWebPartManager(Page page)
        {
            if (page == null) throw new ArgumentNullException("page", "page can't be null");
            return page.Items[typeof(WebPartManager)] as WebPartManager;
        }

        public WebPartPersonalization Personalization
        {
            get { return _personalization ?? (_personalization = new WebPartPersonalization(this)); }
        }

        /// <summary>
        /// Browse, Edit or Catalog. Modes that allow page design are only entered by users who may
        /// modify the personalization; leaving the edit mode ends the editing of a web part.
        /// </summary>
        public WebPartDisplayMode DisplayMode
        {
            get { return _displayMode; }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "value can't be null");
                if (value == _displayMode)
                    return;
                if (value.AllowPageDesign && !Personalization.IsModifiable)
                    throw new ArgumentException(String.Format("The display mode {0} needs a user who may modify the page's personalization.", value.Name), "value");
                if (_selectedWebPart != null)
                    EndWebPartEditing();
                WebPartDisplayMode oldDisplayMode = _displayMode;
                _displayMode = value;
                OnDisplayModeChanged(new WebPartDisplayModeEventArgs(oldDisplayMode));
            }
        }

        /// <summary>
        /// The web part being edited, or null.
        /// </summary>
        public GenericWebPart SelectedWebPart
        {
            get { return _selectedWebPart; }
        }

        /// <summary>
        /// The zones of the page, in page order.
        /// </summary>
        internal IList<WebPartZone> Zones
        {
            get { return _zones; }
        }

        #endregion

        #region Events

        public event WebPartDisplayModeEventHandler DisplayModeChanged
        {
            add { Events.AddHandler(EventDisplayModeChanged, value); }
            remove { Events.RemoveHandler(EventDisplayModeChanged, value); }
        }

        /// <summary>
        /// Raised when a web part is selected for editing and when the editing ends (with a null
        /// web part).
        /// </summary>
        public event WebPartEventHandler SelectedWebPartChanged
        {
            add { Events.AddHandler(EventSelectedWebPartChanged, value); }
            remove { Events.RemoveHandler(EventSelectedWebPartChanged, value); }
        }

        /// <summary>
        /// Raised for each web part of the page and each catalog entry; a part a handler doesn't
        /// authorize isn't shown nor offered.
        /// </summary>
        public event WebPartAuthorizationEventHandler AuthorizeWebPart
        {
            add { Events.AddHandler(EventAuthorizeWebPart, value); }
            remove { Events.RemoveHandler(EventAuthorizeWebPart, value); }
        }

        protected virtual void OnDisplayModeChanged(WebPartDisplayModeEventArgs e)
        {
            WebPartDisplayModeEventHandler handler = (WebPartDisplayModeEventHandler)Events[EventDisplayModeChanged];
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnSelectedWebPartChanged(WebPartEventArgs e)
        {
            WebPartEventHandler handler = (WebPartEventHandler)Events[EventSelectedWebPartChanged];
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnAuthorizeWebPart(WebPartAuthorizationEventArgs e)
        {
            WebPartAuthorizationEventHandler handler = (WebPartAuthorizationEventHandler)Events[EventAuthorizeWebPart];
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region Life cycle

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (GetCurrentWebPartManager(Page) != null)
                throw new InvalidOperationException("Only one WebPartManager can be on a page.");
            Page.Items[typeof(WebPartManager)] = this;
            Page.RegisterRequiresControlState(this);
            Page.InitComplete += page_InitComplete;
            Page.LoadComplete += page_LoadComplete;
            Page.SaveStateComplete += page_SaveStateComplete;
        }

        /// <summary>
        /// The zones have made the static parts by now: the saved state is applied to them and
        /// the dynamic parts are made, before view state and posted data reach the parts.
        /// </summary>
        private void page_InitComplete(object sender, EventArgs e)
        {
            string state = Personalization.Load();
            _savedStates = PartState.Parse(state);
            foreach (PartState saved in _savedStates)
            {
                GenericWebPart part = findWebPart(saved.ID);
                if (part == null && saved.Source != null)
                    part = createDynamicWebPart(saved);
                if (part == null)
                    continue;
                _states[part].CopyPlacementFrom(saved, findZone(saved.ZoneID));
                PersonalizableProperties.Apply(part.WebBrowsableObject, saved.Properties);
            }
            foreach (WebPartZone zone in _zones)
                renumber(zone);
            foreach (GenericWebPart part in _parts)
            {
                PartState partState = _states[part];
                partState.IsAuthorized = IsAuthorized(part.WebBrowsableObject.GetType(), partState.Source ?? part.ChildPath, part.AuthorizationFilter, true);
                updateVisibility(part);
            }
            if (Personalization.IsModifiable)
                _loadedState = serializeState();
        }

        /// <summary>
        /// An editor zone ends the editing with OK or Cancel by dropping its web part.
        /// </summary>
        private void page_LoadComplete(object sender, EventArgs e)
        {
            if (_selectedWebPart == null || _editorZones.Count == 0)
                return;
            foreach (EditorZoneBase zone in _editorZones)
                if (zone.WebPartToEdit != null)
                    return;
            EndWebPartEditing();
        }

        /// <summary>
        /// Saves the state when a user who may modify it changed it in this request.
        /// </summary>
        private void page_SaveStateComplete(object sender, EventArgs e)
        {
            if (_loadedState == null)
                return;
            string state = serializeState();
            if (state != _loadedState)
                Personalization.Save(state);
        }

        protected override object SaveControlState()
        {
            if (_displayMode == BrowseDisplayMode && _selectedWebPart == null)
                return null;
            return new Pair(_displayMode.Name, _selectedWebPart == null ? null : _selectedWebPart.ID);
        }

        /// <summary>
        /// Restores the display mode and hands the selected web part to the editor zones, so their
        /// editors exist before the posted data is loaded. A user who may no longer modify the
        /// page is back in browse mode.
        /// </summary>
        protected override void LoadControlState(object savedState)
        {
            Pair state = savedState as Pair;
            if (state == null || !Personalization.IsModifiable)
                return;
            foreach (WebPartDisplayMode mode in new WebPartDisplayMode[] { BrowseDisplayMode, EditDisplayMode, CatalogDisplayMode })
                if (mode.Name == (string)state.First)
                    _displayMode = mode;
            GenericWebPart selected = findWebPart((string)state.Second);
            if (selected != null && _displayMode == EditDisplayMode && _states[selected].IsShown)
                setSelectedWebPart(selected);
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }

        #endregion

        #region Parts

        /// <summary>
        /// Hosts a control of a zone's template as a static web part of that zone.
        /// </summary>
        internal void AddStaticWebPart(WebPartZone zone, Control control)
        {
            if (control is WebPart)
                throw new NotSupportedException(String.Format("'{0}' is a WebPart: this stand-in hosts controls in GenericWebParts only.", control.ID));
            GenericWebPart part = new GenericWebPart(control);
            PartState state = new PartState(part.ID);
            state.IsStatic = true;
            state.Zone = zone;
            state.ZoneIndex = countParts(zone);
            addWebPart(part, state);
        }

        private GenericWebPart createDynamicWebPart(PartState saved)
        {
            Control control = CatalogPart.CreateControl(Page, saved.Source);
            control.ID = saved.ChildID;
            GenericWebPart part = new GenericWebPart(control);
            part.ID = saved.ID;
            part.Title = saved.Title;
            part.AuthorizationFilter = saved.AuthorizationFilter;
            PartState state = new PartState(saved.ID);
            state.Source = saved.Source;
            addWebPart(part, state);
            return part;
        }

        private void addWebPart(GenericWebPart part, PartState state)
        {
            _parts.Add(part);
            _states.Add(part, state);
            base.Controls.Add(part);
        }

        /// <summary>
        /// Adds a control from a catalog as a new dynamic web part at the index of the zone, or
        /// opens again a closed web part there.
        /// </summary>
        internal GenericWebPart AddWebPart(CatalogEntry entry, WebPartZone zone, int zoneIndex)
        {
            checkPageDesign();
            if (entry == null) throw new ArgumentNullException("entry", "entry can't be null");
            if (zone == null) throw new ArgumentNullException("zone", "zone can't be null");
            if (!IsAuthorized(entry.Type, entry.Source, entry.AuthorizationFilter, true))
                throw new InvalidOperationException(String.Format("The web part '{0}' is not authorized.", entry.ID));

            GenericWebPart part = entry.WebPart;
            if (part == null)
            {
                int number = 1;
                while (findWebPart(DynamicIDPrefix + number) != null)
                    number++;
                PartState saved = new PartState(DynamicIDPrefix + number);
                saved.Source = entry.Source;
                saved.ChildID = entry.ID;
                saved.Title = entry.Title;
                saved.AuthorizationFilter = entry.AuthorizationFilter;
                part = createDynamicWebPart(saved);
            }
            PartState state = _states[part];
            state.IsClosed = false;
            place(part, zone, zoneIndex);
            return part;
        }

        /// <summary>
        /// Moves the web part to the index of the zone (counted without the part itself).
        /// </summary>
        public void MoveWebPart(WebPart webPart, WebPartZone zone, int zoneIndex)
        {
            checkPageDesign();
            if (zone == null) throw new ArgumentNullException("zone", "zone can't be null");
            place(checkShown(webPart), zone, zoneIndex);
        }

        /// <summary>
        /// Closes the web part: it leaves its zone, keeps its settings and is offered by the page
        /// catalog.
        /// </summary>
        public void CloseWebPart(WebPart webPart)
        {
            checkPageDesign();
            GenericWebPart part = checkShown(webPart);
            if (part == _selectedWebPart)
                EndWebPartEditing();
            WebPartZone zone = _states[part].Zone;
            _states[part].IsClosed = true;
            renumber(zone);
            updateVisibility(part);
        }

        /// <summary>
        /// Removes a dynamic web part with its settings; static parts can only be closed.
        /// </summary>
        public void DeleteWebPart(WebPart webPart)
        {
            checkPageDesign();
            GenericWebPart part = checkPart(webPart);
            PartState state = _states[part];
            if (state.IsStatic)
                throw new InvalidOperationException(String.Format("The static web part '{0}' can't be deleted, only closed.", part.ID));
            if (part == _selectedWebPart)
                EndWebPartEditing();
            _parts.Remove(part);
            _states.Remove(part);
            _savedStates.RemoveAll(s => s.ID == part.ID);
            base.Controls.Remove(part);
            renumber(state.Zone);
        }

        public void BeginWebPartEditing(WebPart webPart)
        {
            if (_displayMode != EditDisplayMode)
                throw new InvalidOperationException("Web parts are edited in the edit display mode only.");
            GenericWebPart part = checkShown(webPart);
            if (_selectedWebPart != null)
                EndWebPartEditing();
            setSelectedWebPart(part);
            OnSelectedWebPartChanged(new WebPartEventArgs(part));
        }

        public void EndWebPartEditing()
        {
            if (_selectedWebPart == null)
                throw new InvalidOperationException("No web part is being edited.");
            setSelectedWebPart(null);
            OnSelectedWebPartChanged(new WebPartEventArgs(null));
        }

        /// <summary>
        /// Raises AuthorizeWebPart; a web part is authorized unless a handler says otherwise.
        /// </summary>
        public virtual bool IsAuthorized(Type type, string path, string authorizationFilter, bool isShared)
        {
            if (type == null) throw new ArgumentNullException("type", "type can't be null");
            WebPartAuthorizationEventArgs args = new WebPartAuthorizationEventArgs(type, path, authorizationFilter, isShared);
            // Mono's arguments start unauthorized; the framework's start authorized.
            args.IsAuthorized = true;
            OnAuthorizeWebPart(args);
            return args.IsAuthorized;
        }

        /// <summary>
        /// The shown web parts of the zone, in order.
        /// </summary>
        internal WebPartCollection GetWebPartsForZone(WebPartZone zone)
        {
            return new WebPartCollection(shownParts(zone));
        }

        /// <summary>
        /// The closed web parts a user may open again.
        /// </summary>
        internal List<GenericWebPart> GetClosedWebParts()
        {
            return _parts.FindAll(p => _states[p].IsClosed && _states[p].IsAuthorized);
        }

        internal GenericWebPart FindShownWebPart(string id)
        {
            GenericWebPart part = findWebPart(id);
            return part != null && _states[part].IsShown ? part : null;
        }

        internal bool IsStatic(GenericWebPart part)
        {
            return _states[part].IsStatic;
        }

        internal void RegisterZone(WebPartZone zone)
        {
            if (findZone(zone.ID) != null)
                throw new InvalidOperationException(String.Format("Two zones have the ID '{0}'.", zone.ID));
            _zones.Add(zone);
        }

        internal void RegisterEditorZone(EditorZoneBase zone)
        {
            _editorZones.Add(zone);
        }

        #endregion

        #region Helpers

        private void setSelectedWebPart(GenericWebPart part)
        {
            _selectedWebPart = part;
            foreach (EditorZoneBase zone in _editorZones)
                zone.WebPartToEdit = part;
        }

        private void checkPageDesign()
        {
            if (!_displayMode.AllowPageDesign)
                throw new InvalidOperationException(String.Format("Web parts can't be changed in the {0} display mode.", _displayMode.Name));
        }

        private GenericWebPart checkPart(WebPart webPart)
        {
            if (webPart == null) throw new ArgumentNullException("webPart", "webPart can't be null");
            GenericWebPart part = webPart as GenericWebPart;
            if (part == null || !_states.ContainsKey(part))
                throw new ArgumentException(String.Format("The web part '{0}' is not on the page.", webPart.ID), "webPart");
            return part;
        }

        private GenericWebPart checkShown(WebPart webPart)
        {
            GenericWebPart part = checkPart(webPart);
            if (!_states[part].IsShown)
                throw new ArgumentException(String.Format("The web part '{0}' is closed or not authorized.", webPart.ID), "webPart");
            return part;
        }

        private void place(GenericWebPart part, WebPartZone zone, int zoneIndex)
        {
            PartState state = _states[part];
            WebPartZone oldZone = state.Zone;
            List<GenericWebPart> parts = shownParts(zone);
            parts.Remove(part);
            parts.Insert(Math.Max(0, Math.Min(zoneIndex, parts.Count)), part);
            state.Zone = zone;
            for (int i = 0; i < parts.Count; i++)
                _states[parts[i]].ZoneIndex = i;
            if (oldZone != null && oldZone != zone)
                renumber(oldZone);
            updateVisibility(part);
        }

        private void renumber(WebPartZone zone)
        {
            List<GenericWebPart> parts = shownParts(zone);
            for (int i = 0; i < parts.Count; i++)
                _states[parts[i]].ZoneIndex = i;
        }

        private List<GenericWebPart> shownParts(WebPartZone zone)
        {
            List<GenericWebPart> parts = _parts.FindAll(p => _states[p].Zone == zone && _states[p].IsShown);
            parts.Sort((a, b) => _states[a].ZoneIndex != _states[b].ZoneIndex
                ? _states[a].ZoneIndex.CompareTo(_states[b].ZoneIndex)
                : _parts.IndexOf(a).CompareTo(_parts.IndexOf(b)));
            return parts;
        }

        private int countParts(WebPartZone zone)
        {
            return _parts.FindAll(p => _states[p].Zone == zone).Count;
        }

        /// <summary>
        /// Closed and unauthorized parts, and parts of a zone that is no longer on the page, are
        /// neither prepared nor rendered.
        /// </summary>
        private void updateVisibility(GenericWebPart part)
        {
            part.Visible = _states[part].IsShown;
        }

        private GenericWebPart findWebPart(string id)
        {
            return id == null ? null : _parts.Find(p => p.ID == id);
        }

        private WebPartZone findZone(string id)
        {
            return id == null ? null : _zones.Find(z => z.ID == id);
        }

        /// <summary>
        /// The state of every web part (those not made in this request kept as saved).
        /// </summary>
        private string serializeState()
        {
            List<PartState> states = new List<PartState>();
            foreach (PartState saved in _savedStates)
                if (findWebPart(saved.ID) == null)
                    states.Add(saved);
            foreach (GenericWebPart part in _parts)
            {
                PartState state = _states[part];
                if (!state.IsStatic)
                {
                    state.ChildID = part.ChildControl.ID;
                    state.Title = part.Title;
                    state.AuthorizationFilter = part.AuthorizationFilter;
                }
                state.Properties = PersonalizableProperties.Extract(part.WebBrowsableObject);
                states.Add(state);
            }
            return PartState.Serialize(states);
        }

        #endregion
    }
}
