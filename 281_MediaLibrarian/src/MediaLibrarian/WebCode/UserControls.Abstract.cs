/*
 * Abstract base classes for ASP.NET Web Forms user controls. A multiple-selection base maps
 * checked list items to keys and loads the matching instances through its Manager, mirroring the
 * selection into a session collection. The single-instance and list-bound bases keep only record
 * keys in ViewState and let subclasses fill child controls. The two-way list base rebuilds
 * instances from those keys and reads edits back. There is also an enum drop-down base that builds
 * its items once, a delete-link template with a client confirmation, and widget bases that find
 * the page's editor zone or request an iframe-resize script.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using zalnoRo.WebControls;
using zalnoRo.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using PrinoRen;
using PrinoRen.Extensions;
using ImageButton = System.Web.UI.WebControls.ImageButton;
using EditorZone = zalnoRo.WebControls.WebParts.EditorZone;

namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// Base class for user control inheriting from MultipleSelectionList
    /// </summary>
    /// <typeparam name="InstanceType"></typeparam>
    /// <typeparam name="KeyType"></typeparam>
    public abstract class MultipleSelectionListUserControl<InstanceType, KeyType> : UserControl, IClearableControl
       where InstanceType : class
       where KeyType : IEquatable<KeyType>
    {
        /// <summary>
        /// Found once by ID and cached for the lifetime of this control instance, so later lookups
        /// skip FindControl.
        /// </summary>
        private ListControl _listControl;
        private IDataSource _dataSourceControl;

        /// <summary>
        /// Used to load instances by key and handed to the ObjectDataSource as its business object.
        /// </summary>
        protected abstract BaseManager<InstanceType, KeyType> Manager { get; }



        /// <summary>
        /// Gets the list control.
        /// </summary>
        /// <value>The list control.</value>
        public ListControl ListControl
        {
            get
            {
                if (_listControl == null)
                {
                    // Looks up ListControlID ("cblTos" unless overridden) through FindControl; a
                    // missing control or one that is not a ListControl throws.
                    _listControl = FindControl(ListControlID) as ListControl;

                    if (_listControl == null)
                        throw new InvalidOperationException("ListControl was not found");
                }
                return _listControl;

            }
        }
        /// <summary>
        /// Control that supplies the data for the ListControl
        /// </summary>
        public virtual IDataSource DataSourceControl
        {
            get
            {
                if (_dataSourceControl == null)
                {
                    // Same lazy lookup for DataSourceControlID ("ods" by default); it throws if
                    // the control is absent or does not implement IDataSource.
                    _dataSourceControl = FindControl(DataSourceControlID) as IDataSource;

                    if (_dataSourceControl == null)
                        throw new InvalidOperationException("MultipleSelectionListUserControl.DataSourceControl not found");
                }

                return _dataSourceControl;
            }
        }

        /// <summary>
        /// Clears the control, i.e unchecks checkboxes, etc
        /// </summary>
        public virtual void ClearControl()
        {
            ListControl.ClearSelection();
            // Also empties the session copy, so the two stay consistent.
            SelectedItemsFromSession.Clear();
        }

        /// <summary>
        /// Get/sets all checked items
        /// </summary>
        public IList<KeyType> SelectedIDs
        {
            get
            {
                // Conversion uses each item's Value string, and the result follows the list's item
                // order, not the order the items were selected in.
                var list = new List<KeyType>();

                foreach (ListItem myItem in ListControl.Items)
                    if (myItem.Selected)
                        list.Add(myItem.Value.ConvertToType<KeyType>());

                return list;
            }
            set
            {
                //List control need listitems
                if (ListControl.Items.Count == 0)
                    ListControl.DataBind();
                    
                // Existing selections are cleared first, so the setter replaces the selection
                // rather than adding to it; a null value leaves everything cleared.
                ListControl.ClearSelection();
                SelectedItemsFromSession.Clear();
                if (value == null) return;

                foreach (KeyType ID in value)
                {
                    // The key's trimmed ToString text must equal an item's Value, e.g. key 5
                    // matches item "5"; keys with no matching item are skipped silently.
                    ListItem li = ListControl.Items.FindByValue(ID.ToString().Trim());
                    if (li != null)
                    {
                        li.Selected = true;
                        SelectedItemsFromSession.Add(li);
                    }
                }
            }
        }

        /// <summary>
        /// Get checked items' instances
        /// </summary>
        public virtual IList<InstanceType> SelectedValues
        {
            get
            {
                var list = new List<InstanceType>();
                foreach (KeyType t in SelectedIDs)
                {
                    // Each selected key is loaded through Manager; keys that return null are
                    // dropped, so this list can be shorter than SelectedIDs.
                    InstanceType instance = Manager.Retrieve(t);
                    if (instance != null)
                        list.Add(instance);
                }

                return list;
            }

            set
            {
                // Unlike the SelectedIDs setter, null here returns before anything is cleared, so
                // the current selection stays.
                if (value == null) return;
                var idList = new List<KeyType>(value.Count);
                foreach (InstanceType t in value)
                    idList.Add(t.GetID<InstanceType, KeyType>());

                SelectedIDs = idList;
            }
        }
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Hooked during init so that, when the ObjectDataSource later needs its business
            // object, it receives Manager instead of constructing its declared type.
            if (DataSourceControl is ObjectDataSource)
                ((ObjectDataSource)DataSourceControl).ObjectCreating += MultipleSelectionListUserControl_ObjectCreating;
        }
        void MultipleSelectionListUserControl_ObjectCreating(object sender, ObjectDataSourceEventArgs e) { e.ObjectInstance = Manager; }
        protected ListItemCollection SelectedItemsFromSession
        {
            get
            {
                // One collection under the fixed session key "SelectedItems" is shared by every
                // control of these types in the same session.
                var selectedItems = Session["SelectedItems"] as ListItemCollection;
                if (selectedItems == null)
                {
                    selectedItems = new ListItemCollection();
                    Session["SelectedItems"] = selectedItems;
                }
                return selectedItems;
            }
        }

        /// <summary>
        /// Override these IDs when the markup uses different control IDs.
        /// </summary>
        protected virtual string ListControlID { get { return "cblTos"; } }
        protected virtual string DataSourceControlID { get { return "ods"; } }
    }

    /// <summary>
    /// Base class for user controls that are bound to a single instance
    /// </summary>
    /// <typeparam name="InstanceType"></typeparam>
    /// <typeparam name="KeyType"></typeparam>
    public abstract class InstanceBoundUserControl<InstanceType, KeyType> : BaseUserControl, IClearableControl
        where InstanceType : class
        where KeyType : IEquatable<KeyType>
    {
        /// <summary>
        /// Lives only for the current request; only the derived DataKey survives postbacks through
        /// ViewState.
        /// </summary>
        private InstanceType _dataSource;

        /// <summary>
        /// Fills this UserControl object's control properties from the instance
        /// </summary>
        /// <param name="instance"></param>
        protected abstract void FillControlsFromInstance(InstanceType instance);
        /// <summary>
        /// Sets/get control's data source
        /// </summary>
        public virtual InstanceType DataSource
        {
            get { return _dataSource; }
            set
            {
                // Null is ignored, so the previous instance and key remain.
                if (value == null) return;

                _dataSource = value;
                DataKey = GetDataKeyFromInstance(value);
            }
        }

        /// <summary>
        /// Returns the key extracted from the instance. E.g. the database ID
        /// </summary>
        protected virtual KeyType GetDataKeyFromInstance(InstanceType instance)
        {
            // A null instance yields default(KeyType), e.g. null for string keys.
            if (instance == null) return default(KeyType);
            return instance.GetID<InstanceType, KeyType>();
        }
        /// <summary>
        /// Gets/sets the database key (ID) of the currently displayed record
        /// </summary>
        public KeyType DataKey
        {
            get
            {
                // Reads back what the setter stored; when nothing was stored it falls back to
                // default(KeyType).
                object state = ViewState["DataKey"];
                if (state != null) return (KeyType)state;
                return default(KeyType);
            }
            set { ViewState["DataKey"] = value; }
        }
        public override void DataBind()
        {
            // Only the DataBinding event is raised; base.DataBind is not called, so child controls
            // are filled by FillControlsFromInstance rather than by the standard child binding.
            base.OnDataBinding(EventArgs.Empty);

            if (HasChildViewState)
                ClearChildControlState();

            // Tracking is switched on so values written to ViewState from here on, such as
            // DataKey, are saved.
            if (!IsTrackingViewState)
                TrackViewState();

            // DataSource can still be null if it was never set, so implementations must accept
            // null.
            FillControlsFromInstance(DataSource);
        }

        /// <summary>
        /// Clears the control properties to default state
        /// </summary>
        public virtual void ClearControl()
        {
            // DataKey in ViewState is not reset by this call.
            ControlsHelper.ClearControls(this, true);
        }
    }

    public abstract class GaugesForUploadUserControl : InstanceBoundUserControl<Site, string>
    {
        public abstract GaugeBar MediaGaugeControl { get; }
        public abstract GaugeBar StorageGaugeControl { get; }

        /// <summary>
        /// The key is the site's SiteName rather than the generic ID lookup; a null site gives a
        /// null key.
        /// </summary>
        protected override String GetDataKeyFromInstance(Site instance)
        {
            if (instance == null) return null;
            return instance.SiteName;
        }
    }

    /// <summary>
    /// Base class for user controls that represent an Enum
    /// </summary>
    /// <typeparam name="T">Enum type</typeparam>
    public abstract class EnumDropDownList<T> : UserControl, IClearableControl where T : struct, IComparable, IFormattable, IConvertible
    {
        /// <summary>
        /// The drop-down in the markup must carry this ID to be picked up by AddParsedSubObject.
        /// </summary>
        public const string DropDownListControlID = "ddEnum";

        private DropDownList _dropDownListControl;
        private String _onClientChange;
        private T _defaultValue;

        private static readonly object selectedIndexChangedEventKey = new object();



        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DropDownList DropDownListControl
        {
            get
            {
                // Null until a matching child has been parsed from markup, in which case any
                // access throws.
                if (_dropDownListControl == null)
                    throw new HttpException(String.Format("{0} property cannot be null. It should point to control in ASPX", DropDownListControlID));
                return _dropDownListControl;
            }
        }
        protected override void AddParsedSubObject(object obj)
        {
            // Runs while markup children are parsed, before OnInit, so OnInit can already attach
            // the handler and build the items.
            if (obj is DropDownList && ((DropDownList)obj).ID == DropDownListControlID)
                _dropDownListControl = (DropDownList)obj;

            base.AddParsedSubObject(obj);
        }

        /// <summary>
        /// JavaScript that will be executed when the control is changed
        /// </summary>
        public String OnClientChange { get { return _onClientChange; } set { _onClientChange = value; } }

        public T SelectedValue
        {
            // Parses the selected item's integer value back into T, e.g. "2" becomes the member
            // whose underlying value is 2; an empty or non-integer value makes int.Parse throw.
            get { EnsureDataBind(); return (T)Enum.ToObject(typeof(T), int.Parse(DropDownListControl.SelectedValue)); }
            // Writes the underlying integer as text; a member that was left out of the items, such
            // as one named Unknown, has no matching item.
            set { EnsureDataBind(); DropDownListControl.SelectedValue = value.ToInt32(null).ToString(); }
        }

        /// <summary>
        /// Used to preselect an item when the items are first built and as the target of
        /// ClearControl; default(T) when unset.
        /// </summary>
        public virtual T DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public event EventHandler SelectedIndexChanged
        {
            add
            {
                // Handlers are kept in the control's Events list under a static key, so no
                // delegate field is needed per instance.
                Events.AddHandler(selectedIndexChangedEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(selectedIndexChangedEventKey, value);
            }
        }

        /// <summary>
        /// Raises the SelectedIndexChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            EventHandler handler = Events[selectedIndexChangedEventKey] as EventHandler;
            if (handler != null)
                handler(this, e);
        }
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            DropDownListControl.SelectedIndexChanged += DropDownListControl_SelectedIndexChanged;
            // Items are built during init, so they exist before postback data and later
            // SelectedValue calls are applied; DefaultValue must already be set by then to affect
            // the initial selection.
            EnsureDataBind();
        }
        void DropDownListControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnSelectedIndexChanged(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The onchange attribute is added at render time, so the value current at render is
            // the one emitted.
            if (!String.IsNullOrEmpty(OnClientChange))
                DropDownListControl.Attributes.Add("onchange", OnClientChange);

            base.Render(writer);
        }

        /// <summary>
        /// Makes sure the data is bound, if not bind it
        /// </summary>
        protected void EnsureDataBind()
        {
            // Builds only when the list is empty, so changing DefaultValue after the first build
            // does not change the selection.
            if (DropDownListControl.Items.Count == 0)
            {
                //Bind
                String[] names = Enum.GetNames(typeof(T));
                int i = 0;
                foreach (T myValue in Enum.GetValues(typeof(T)))
                {
                    String name = names[i++];
                    // Members named "Unknown" (compared case-insensitively) are left out of the
                    // list.
                    if (String.Compare(name, "Unknown", true) != 0)
                    {
                        String text = EnumHelper.GetDescription(myValue);
                        // Display text comes from the enum description and the item value is the
                        // underlying integer, e.g. a member equal to 3 gets value "3".
                        var li = new ListItem(text, myValue.ToInt32(null).ToString());
                        if (myValue.ToInt32(null) == DefaultValue.ToInt32(null))
                            li.Selected = true;
                        DropDownListControl.Items.Add(li);
                    }
                }
            }
        }

        /// <summary>
        /// If DefaultValue is a member that was left out, no item matches it.
        /// </summary>
        public void ClearControl() { SelectedValue = DefaultValue; }
    }

    /// <summary>
    /// Button which executes given deletion command
    /// </summary>
    public class DeleteButtonTemplate : ITemplate
    {
        private string _commandName;
        private string _commandArgument;


        public DeleteButtonTemplate(string commandName, string commandArgument)
        {
            // Stored once and copied onto every button this template creates.
            _commandName = commandName;
            _commandArgument = commandArgument;
        }

        #region ITemplate Members

        public void InstantiateIn(Control container)
        {
            // A null container is rejected before any control is created.
            if (container == null)
                throw new HttpException("container is empty");

            var lb = new LinkButton();
            lb.ID = "btnDelete";
            lb.Text = Resources.BaseControls.Delete;
            // Deleting does not run page validation, so invalid form fields elsewhere do not block
            // it.
            lb.CausesValidation = false;
            lb.CommandName = _commandName;
            lb.CommandArgument = _commandArgument;
            // The browser confirm returns false on cancel, which stops the postback; the text
            // comes from resources.
            lb.OnClientClick = String.Format("return confirm('{0}');", Resources.BaseControls.AreYouSureYouWantToDeleteThisRecord);

            container.Controls.Add(lb);
        }

        #endregion
    }

    /// <summary>
    /// Base class for UserControls bound to dataset
    /// </summary>
    public abstract class DataBoundUserControl<InstanceType, KeyType> : BaseUserControl, IClearableControl
       where InstanceType : class
       where KeyType : IEquatable<KeyType>
    {



        /// <summary>
        /// A static key shared by all instances identifies the DataBound handlers in Events.
        /// </summary>
        private static readonly object eventDataBoundKey = new object();

        public event EventHandler DataBound
        {
            add { Events.AddHandler(eventDataBoundKey, value); }
            remove { Events.RemoveHandler(eventDataBoundKey, value); }
        }

        protected virtual void OnDataBound(EventArgs e)
        {
            var handler = Events[eventDataBoundKey] as EventHandler;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Wraps the ViewState list, so changes made through DataKeys go straight into what
        /// ViewState saves.
        /// </summary>
        Collection<KeyType> _dataKeysCollection;

        protected List<KeyType> DataKeysArray
        {
            get
            {
                // Keys live in ViewState under "_dataKey" and survive postbacks, so KeyType values
                // must be serializable by ViewState; the list is stored on first access so later
                // edits are kept.
                object o = ViewState["_dataKey"];

                if (o == null)
                {
                    o = new List<KeyType>();
                    ViewState["_dataKey"] = o;
                }
                return (List<KeyType>)o;
            }
        }
        public Collection<KeyType> DataKeys
        {
            get
            {
                if (_dataKeysCollection == null)
                    _dataKeysCollection = new Collection<KeyType>(DataKeysArray);
                return _dataKeysCollection;
            }
        }


        /// <summary>
        /// Not persisted; after a postback it stays null until set again.
        /// </summary>
        private IList<InstanceType> _dataSource;
        public IList<InstanceType> DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
            }
        }

        /// <summary>
        /// Binds a data source to the invoked server control and all its child controls.
        /// </summary>
        public override void DataBind()
        {
            // Raises DataBinding without calling base.DataBind; child controls are filled by
            // FillControlsFromList, and DataBound is raised after filling.
            OnDataBinding(EventArgs.Empty);

            if (HasChildViewState)
                ClearChildControlState();

            if (!IsTrackingViewState)
                TrackViewState();

            // Bind the datasource
            FillControlsFromList(DataSource);

            // Raise DataBound event
            OnDataBound(EventArgs.Empty);
        }


        /// <summary>
        /// Fills controls inside this control from the list of instances
        /// </summary>
        /// <param name="list"></param>
        protected virtual void FillControlsFromList(IList<InstanceType> list)
        {
            // A null or empty list only clears the controls and returns, leaving DataKeys as they
            // were.
            if ((list == null) || (list.Count == 0))
            {
                ClearControl();
                return;
            }

            // Keys are replaced in list order, e.g. three items give three IDs at the same
            // indexes, for later rebuilding after postback.
            DataKeys.Clear();
            foreach (InstanceType item in list)
                DataKeys.Add(MediaLibrarianCore.Helpers.ReflectionHelper.GetID<InstanceType, KeyType>(item));

        }


        /// <summary>
        /// Clears the control properties to default state
        /// </summary>
        public virtual void ClearControl()
        {
            ControlsHelper.ClearControls(this, true);
        }
    }

    /// <summary>
    /// Base class for UserControls bound to dataset - two way version (i.e., it provides the list)
    /// </summary>
    public abstract class DataBoundTwoWayUserControl<InstanceType, KeyType> : DataBoundUserControl<InstanceType, KeyType>
       where InstanceType : class
       where KeyType : IEquatable<KeyType>
    {


        private static readonly object _refreshedEventKey = new object();

        /// <summary>
        /// Used by GetListFromDataKeys to reload instances from stored keys.
        /// </summary>
        protected abstract BaseManager<InstanceType, KeyType> Manager { get; }




        /// <summary>
        /// Fires when the data in the control is changed and refreshed
        /// </summary>
        public event EventHandler<DataBoundUserControlRefreshArgs<InstanceType>> Refreshed
        {
            add
            {
                Events.AddHandler(_refreshedEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(_refreshedEventKey, value);
            }
        }

        /// <summary>
        /// Raises the Refreshed event.
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnRefreshed(DataBoundUserControlRefreshArgs<InstanceType> args)
        {
            var handler = Events[_refreshedEventKey] as EventHandler<DataBoundUserControlRefreshArgs<InstanceType>>;
            if (handler != null)
                handler(this, args);
        }



        /// <summary>
        /// Returns a list of instances of the instance type
        /// </summary>
        /// <returns></returns>
        public virtual IList<InstanceType> GetDataList()
        {
            // The current request's DataSource is preferred; after a postback it is usually null,
            // so instances are reloaded from the DataKeys kept in ViewState.
            IList<InstanceType> list = new List<InstanceType>();

            //Same list
            if (DataSource != null)
                list = DataSource;
            else
                //List of keys
                list = GetListFromDataKeys(DataKeys);

            // Passed by ref so the implementation can edit the instances or swap in a different
            // list.
            FillListFromControls(ref list);
            return list;
        }

        /// <summary>
        /// Fills the list of instances from the list of keys
        /// </summary>
        protected List<InstanceType> GetListFromDataKeys(Collection<KeyType> dataKeys)
        {
            var list = new List<InstanceType>();
            if (dataKeys == null || dataKeys.Count == 0) return list;

            // Null results are kept, so the list stays index-aligned with the keys.
            foreach (KeyType id in dataKeys)
                list.Add(Manager.Retrieve(id));

            return list;
        }

        /// <summary>
        /// Fills the supplied list of instances from the controls
        /// </summary>
        /// <param name="instance"></param>
        protected abstract void FillListFromControls(ref IList<InstanceType> instance);

        /// <summary>
        /// Refreshes the control - fetches data from the DataSource
        /// </summary>
        public virtual void Refresh()
        {
            // Edits are read from the controls before DataBind refills them; the Refreshed
            // handlers then receive the updated list.
            DataSource = GetDataList();
            DataBind();

            var args = new DataBoundUserControlRefreshArgs<InstanceType>(DataSource);
            OnRefreshed(args);
        }

    }

    /// <summary>
    /// Base class for widgets
    /// </summary>
    public abstract class WidgetUserControl : BaseUserControl
    {
        /// <summary>
        /// Found once per instance, then reused.
        /// </summary>
        private EditorZone _editorZone;

        protected EditorZone EditorZone
        {
            get
            {
                if (_editorZone == null)
                {
                    // Searched recursively from the page by the ID "EditorZone1" and cached once
                    // found.
                    _editorZone = ControlsHelper.FindControlRecursive(Page, "EditorZone1") as EditorZone;
                    // Throws when no control with that ID exists or it is not this EditorZone
                    // type.
                    if (_editorZone == null)
                        throw new HttpException("EditorZone not found!");
                }
                return _editorZone;
            }
        }



    }

    /// <summary>
    /// Base class for widgets that get loaded into iframes and thus need to be resized according to 
    /// iframe's size
    /// </summary>
    public abstract class FrameLoadedWidgetUserControl : WidgetUserControl
    {
        /// <summary>
        /// Height used, in pixels, when no height has been personalized.
        /// </summary>
        public const int DefaultUserControlHeight = 210;
        private int _number;
        private Unit _userControlHeight;

        protected abstract int GetDefaultNumber();


        /// <summary>
        /// Personalizable and WebBrowsable let users set this in the web parts editor, using the
        /// given editor control.
        /// </summary>
        [WebBrowsable]
        [Personalizable]
        [WebEditor("~/Widgets/PropertyEditors/ddNumber.ascx")]
        [LocalizedWebDisplayName("HowMany_Text")]
        public int Number
        {
            // Zero or negative means unset, so the subclass default is returned; e.g. with _number
            // = 0 the result is GetDefaultNumber().
            get { if (_number > 0) return _number; return GetDefaultNumber(); }
            set { _number = value; }
        }


        [Personalizable]
        [WebEditor("~/Widgets/PropertyEditors/txtUnit.ascx")]
        [WebBrowsable]
        [LocalizedWebDisplayName("UserControlHeight_Text")]
        public virtual Unit UserControlHeight
        {
            get
            {
                // An empty Unit falls back to 210 pixels.
                if (!_userControlHeight.IsEmpty) return _userControlHeight;
                return Unit.Pixel(DefaultUserControlHeight);
            }
            set
            {
                _userControlHeight = value;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            string key = "SetIframeHeight";
            string script = "SetIFrameHeight(); ";

            // Registering by type and fixed key means several widgets on one page emit the
            // SetIFrameHeight call only once; the function itself must already exist in the page's
            // script.
            ScriptManager.RegisterClientScriptBlock(this, typeof(FrameLoadedWidgetUserControl), key, script, true);

        }
    }



}
