// Stands in for Telerik.Web.UI.RadTreeView, RadTreeNode, RadTreeViewContextMenu and the tree's event
// arguments of the Telerik UI for ASP.NET AJAX suite (not served by any registry). The tree renders
// nested <ul> lists of its nodes (links for nodes with a NavigateUrl), binds its nodes from
// DataSource or DataSourceID (a hierarchical source such as XmlDataSource or SiteMapDataSource, or a
// flat list), keeps them in view state and gives them back as XML (GetXml). A small plain-DOM client
// script expands and selects nodes (the state is posted back), and, as the tree is set up, edits a
// node's text in place (NodeEdit), drags nodes onto, above or below others (NodeDrop) and shows
// context menus whose items raise the client handler OnClientContextMenuItemClicking and then
// ContextMenuItemClick on the server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace Telerik.Web.UI
{
    #region Nodes

    /// <summary>
    /// Something that holds tree nodes: the tree itself or a node.
    /// </summary>
    public interface IRadTreeNodeContainer
    {
        /// <summary>
        /// Gets the nodes held.
        /// </summary>
        RadTreeNodeCollection Nodes { get; }
    }

    /// <summary>
    /// A node of a <see cref="RadTreeView"/>.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class RadTreeNode : IRadTreeNodeContainer
    {
        private readonly RadTreeNodeCollection _nodes;
        private string _text = String.Empty;
        private string _value = String.Empty;
        private string _navigateUrl = String.Empty;
        private bool _expanded;
        private bool _selected;
        internal IRadTreeNodeContainer _owner;

        /// <summary>
        /// Creates a node with no text.
        /// </summary>
        public RadTreeNode()
        {
            _nodes = new RadTreeNodeCollection(this);
        }

        /// <summary>
        /// Creates a node with the text.
        /// </summary>
        public RadTreeNode(string text)
            : this()
        {
            Text = text;
        }

        /// <summary>
        /// Creates a node with the text and value.
        /// </summary>
        public RadTreeNode(string text, string value)
            : this(text)
        {
            Value = value;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the text shown.
        /// </summary>
        [DefaultValue("")]
        public string Text
        {
            get { return _text; }
            set { _text = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the value of the node.
        /// </summary>
        [DefaultValue("")]
        public string Value
        {
            get { return _value; }
            set { _value = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the address the node links to; empty for no link.
        /// </summary>
        [DefaultValue("")]
        public string NavigateUrl
        {
            get { return _navigateUrl; }
            set { _navigateUrl = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets whether the child nodes are shown.
        /// </summary>
        [DefaultValue(false)]
        public bool Expanded
        {
            get { return _expanded; }
            set { _expanded = value; }
        }

        /// <summary>
        /// Gets or sets whether the node is selected.
        /// </summary>
        [DefaultValue(false)]
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        /// <summary>
        /// Gets the child nodes.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadTreeNodeCollection Nodes
        {
            get { return _nodes; }
        }

        /// <summary>
        /// Gets the tree or node that holds this node; null when it isn't in one.
        /// </summary>
        [Browsable(false)]
        public IRadTreeNodeContainer Owner
        {
            get { return _owner; }
        }

        /// <summary>
        /// Gets the parent node; null for a top-level node.
        /// </summary>
        [Browsable(false)]
        public RadTreeNode ParentNode
        {
            get { return _owner as RadTreeNode; }
        }

        /// <summary>
        /// Gets the tree the node is in; null when it isn't in one.
        /// </summary>
        [Browsable(false)]
        public RadTreeView TreeView
        {
            get
            {
                RadTreeNode node = this;
                while (node.ParentNode != null) node = node.ParentNode;
                return node._owner as RadTreeView;
            }
        }

        #endregion

        /// <summary>
        /// Gets whether the node is an ancestor (parent, grand-parent...) of the other node.
        /// </summary>
        public bool IsAncestorOf(RadTreeNode node)
        {
            if (node == null) throw new ArgumentNullException("node", "node can't be null");
            for (RadTreeNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
            {
                if (parent == this) return true;
            }
            return false;
        }

        /// <summary>
        /// Puts the other node just before this one, under the same owner.
        /// </summary>
        public void InsertBefore(RadTreeNode node)
        {
            insertBeside(node, 0);
        }

        /// <summary>
        /// Puts the other node just after this one, under the same owner.
        /// </summary>
        public void InsertAfter(RadTreeNode node)
        {
            insertBeside(node, 1);
        }

        /// <summary>
        /// Takes the node out of its owner.
        /// </summary>
        public void Remove()
        {
            if (_owner != null) _owner.Nodes.Remove(this);
        }

        private void insertBeside(RadTreeNode node, int offset)
        {
            if (node == null) throw new ArgumentNullException("node", "node can't be null");
            if (node == this) throw new InvalidOperationException("A node can't be put beside itself");
            if (_owner == null) throw new InvalidOperationException("The node isn't in a tree, so nothing can be put beside it");
            node.Remove();
            _owner.Nodes.Insert(_owner.Nodes.IndexOf(this) + offset, node);
        }
    }

    /// <summary>
    /// The nodes held by a tree or a node, in order. A node is in one collection at a time: adding
    /// it takes it out of its earlier owner. A non-generic collection too, so that markup can
    /// declare nodes inside &lt;Nodes&gt;.
    /// </summary>
    public class RadTreeNodeCollection : Collection<RadTreeNode>
    {
        private readonly IRadTreeNodeContainer _owner;

        internal RadTreeNodeCollection(IRadTreeNodeContainer owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Puts the node at the index, taking it out of its earlier owner; a node can't be put
        /// under itself or one of its descendants.
        /// </summary>
        protected override void InsertItem(int index, RadTreeNode node)
        {
            if (node == null) throw new ArgumentNullException("node", "node can't be null");
            RadTreeNode ownerNode = _owner as RadTreeNode;
            if (ownerNode != null && (ownerNode == node || node.IsAncestorOf(ownerNode)))
                throw new InvalidOperationException("A node can't be put under itself or one of its descendants");
            if (node._owner != null)
            {
                if (node._owner == _owner && IndexOf(node) < index) index--;
                node.Remove();
            }
            base.InsertItem(index, node);
            node._owner = _owner;
        }

        /// <summary>
        /// Replaces the node at the index.
        /// </summary>
        protected override void SetItem(int index, RadTreeNode node)
        {
            RemoveAt(index);
            Insert(Math.Min(index, Count), node);
        }

        /// <summary>
        /// Takes the node at the index out.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            RadTreeNode node = this[index];
            base.RemoveItem(index);
            node._owner = null;
        }

        /// <summary>
        /// Takes out every node.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (RadTreeNode node in this) node._owner = null;
            base.ClearItems();
        }
    }

    #endregion

    #region Context menus

    /// <summary>
    /// A context menu of a tree, shown by a right click on a node. Declared inside the tree's
    /// ContextMenus without runat="server".
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class RadTreeViewContextMenu
    {
        private readonly RadMenuItemCollection _items = new RadMenuItemCollection();

        /// <summary>
        /// Gets or sets the id of the menu.
        /// </summary>
        [DefaultValue("")]
        public string ID { get; set; }

        /// <summary>
        /// Gets the items of the menu.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadMenuItemCollection Items
        {
            get { return _items; }
        }
    }

    /// <summary>
    /// The context menus of a tree; a non-generic collection too, so that markup can declare
    /// menus inside &lt;ContextMenus&gt;.
    /// </summary>
    public class RadTreeViewContextMenuCollection : Collection<RadTreeViewContextMenu>
    {
        internal RadTreeViewContextMenuCollection()
        {
        }

        /// <summary>
        /// Refuses null menus.
        /// </summary>
        protected override void InsertItem(int index, RadTreeViewContextMenu menu)
        {
            if (menu == null) throw new ArgumentNullException("menu", "menu can't be null");
            base.InsertItem(index, menu);
        }

        /// <summary>
        /// Refuses null menus.
        /// </summary>
        protected override void SetItem(int index, RadTreeViewContextMenu menu)
        {
            if (menu == null) throw new ArgumentNullException("menu", "menu can't be null");
            base.SetItem(index, menu);
        }
    }

    #endregion

    #region Events

    /// <summary>
    /// Where a dragged node was dropped, relative to the node it was dropped on.
    /// </summary>
    public enum RadTreeViewDropPosition
    {
        /// <summary>Onto the node: the dragged node is to become its child.</summary>
        Over = 0,
        /// <summary>Above the node: the dragged node is to come just before it.</summary>
        Above = 1,
        /// <summary>Below the node: the dragged node is to come just after it.</summary>
        Below = 2
    }

    /// <summary>
    /// A node dragged and dropped onto, above or below another.
    /// </summary>
    public class RadTreeNodeDragDropEventArgs : EventArgs
    {
        private readonly RadTreeNode _sourceDragNode;
        private readonly RadTreeNode _destDragNode;
        private readonly RadTreeViewDropPosition _dropPosition;

        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public RadTreeNodeDragDropEventArgs(RadTreeNode sourceDragNode, RadTreeNode destDragNode, RadTreeViewDropPosition dropPosition)
        {
            if (sourceDragNode == null) throw new ArgumentNullException("sourceDragNode", "sourceDragNode can't be null");
            _sourceDragNode = sourceDragNode;
            _destDragNode = destDragNode;
            _dropPosition = dropPosition;
        }

        /// <summary>
        /// Gets the dragged node.
        /// </summary>
        public RadTreeNode SourceDragNode
        {
            get { return _sourceDragNode; }
        }

        /// <summary>
        /// Gets the node dropped on; null when dropped outside the tree's nodes.
        /// </summary>
        public RadTreeNode DestDragNode
        {
            get { return _destDragNode; }
        }

        /// <summary>
        /// Gets where the node was dropped.
        /// </summary>
        public RadTreeViewDropPosition DropPosition
        {
            get { return _dropPosition; }
        }
    }

    /// <summary>
    /// A node whose text was edited in place.
    /// </summary>
    public class RadTreeNodeEditEventArgs : EventArgs
    {
        private readonly RadTreeNode _node;
        private readonly string _text;

        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public RadTreeNodeEditEventArgs(RadTreeNode node, string text)
        {
            if (node == null) throw new ArgumentNullException("node", "node can't be null");
            _node = node;
            _text = text ?? String.Empty;
        }

        /// <summary>
        /// Gets the edited node (still with its old text).
        /// </summary>
        public RadTreeNode Node
        {
            get { return _node; }
        }

        /// <summary>
        /// Gets the new text.
        /// </summary>
        public string Text
        {
            get { return _text; }
        }
    }

    /// <summary>
    /// A context menu item clicked on a node.
    /// </summary>
    public class RadTreeViewContextMenuEventArgs : EventArgs
    {
        private readonly RadTreeNode _node;
        private readonly RadMenuItem _menuItem;

        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public RadTreeViewContextMenuEventArgs(RadTreeNode node, RadMenuItem menuItem)
        {
            if (node == null) throw new ArgumentNullException("node", "node can't be null");
            if (menuItem == null) throw new ArgumentNullException("menuItem", "menuItem can't be null");
            _node = node;
            _menuItem = menuItem;
        }

        /// <summary>
        /// Gets the node the menu was opened on.
        /// </summary>
        public RadTreeNode Node
        {
            get { return _node; }
        }

        /// <summary>
        /// Gets the clicked item.
        /// </summary>
        public RadMenuItem MenuItem
        {
            get { return _menuItem; }
        }
    }

    /// <summary>
    /// Handles <see cref="RadTreeView.NodeDrop"/>.
    /// </summary>
    public delegate void RadTreeViewDragDropEventHandler(object sender, RadTreeNodeDragDropEventArgs e);

    /// <summary>
    /// Handles <see cref="RadTreeView.NodeEdit"/>.
    /// </summary>
    public delegate void RadTreeViewEditEventHandler(object sender, RadTreeNodeEditEventArgs e);

    /// <summary>
    /// Handles <see cref="RadTreeView.ContextMenuItemClick"/>.
    /// </summary>
    public delegate void RadTreeViewContextMenuEventHandler(object sender, RadTreeViewContextMenuEventArgs e);

    #endregion

    /// <summary>
    /// A tree of nodes, declared or bound from a data source, kept across postbacks.
    /// </summary>
    public class RadTreeView : WebControl, IRadTreeNodeContainer, IPostBackDataHandler, IPostBackEventHandler
    {
        private static readonly object _nodeDropEventKey = new object();
        private static readonly object _nodeEditEventKey = new object();
        private static readonly object _contextMenuItemClickEventKey = new object();

        private readonly RadTreeNodeCollection _nodes;
        private readonly RadTreeViewContextMenuCollection _contextMenus = new RadTreeViewContextMenuCollection();
        private object _dataSource;

        /// <summary>
        /// Creates an empty tree.
        /// </summary>
        public RadTreeView()
            : base(HtmlTextWriterTag.Div)
        {
            _nodes = new RadTreeNodeCollection(this);
        }

        #region Events

        /// <summary>
        /// Raised when a node was dragged onto, above or below another.
        /// </summary>
        public event RadTreeViewDragDropEventHandler NodeDrop
        {
            add { Events.AddHandler(_nodeDropEventKey, value); }
            remove { Events.RemoveHandler(_nodeDropEventKey, value); }
        }

        /// <summary>
        /// Raised when a node's text was edited in place.
        /// </summary>
        public event RadTreeViewEditEventHandler NodeEdit
        {
            add { Events.AddHandler(_nodeEditEventKey, value); }
            remove { Events.RemoveHandler(_nodeEditEventKey, value); }
        }

        /// <summary>
        /// Raised when a context menu item that posts back was clicked on a node.
        /// </summary>
        public event RadTreeViewContextMenuEventHandler ContextMenuItemClick
        {
            add { Events.AddHandler(_contextMenuItemClickEventKey, value); }
            remove { Events.RemoveHandler(_contextMenuItemClickEventKey, value); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the top-level nodes.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadTreeNodeCollection Nodes
        {
            get { return _nodes; }
        }

        /// <summary>
        /// Gets the context menus; a right click on a node shows the first one.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadTreeViewContextMenuCollection ContextMenus
        {
            get { return _contextMenus; }
        }

        /// <summary>
        /// Gets or sets the object the nodes are bound from: a hierarchical data source or list,
        /// or a flat list (top-level nodes only).
        /// </summary>
        [Browsable(false)]
        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        /// Gets or sets the id of the data source control the nodes are bound from.
        /// </summary>
        [DefaultValue("")]
        public string DataSourceID
        {
            get { return (string)ViewState["DataSourceID"] ?? String.Empty; }
            set { ViewState["DataSourceID"] = value; }
        }

        /// <summary>
        /// Gets or sets the field (for XML: the attribute) giving a node's text; for XML the
        /// "Text" attribute, else the element's name, when not set.
        /// </summary>
        [DefaultValue("")]
        public string DataTextField
        {
            get { return (string)ViewState["DataTextField"] ?? String.Empty; }
            set { ViewState["DataTextField"] = value; }
        }

        /// <summary>
        /// Gets or sets the field (for XML: the attribute) giving a node's value; for XML the
        /// "Value" attribute when not set.
        /// </summary>
        [DefaultValue("")]
        public string DataValueField
        {
            get { return (string)ViewState["DataValueField"] ?? String.Empty; }
            set { ViewState["DataValueField"] = value; }
        }

        /// <summary>
        /// Gets or sets the field (for XML: the attribute) giving a node's link; for XML the
        /// "NavigateUrl" attribute when not set.
        /// </summary>
        [DefaultValue("")]
        public string DataNavigateUrlField
        {
            get { return (string)ViewState["DataNavigateUrlField"] ?? String.Empty; }
            set { ViewState["DataNavigateUrlField"] = value; }
        }

        /// <summary>
        /// Gets or sets whether nodes can be dragged onto, above or below others.
        /// </summary>
        [DefaultValue(false)]
        public bool EnableDragAndDrop
        {
            get { return getBool("EnableDragAndDrop"); }
            set { ViewState["EnableDragAndDrop"] = value; }
        }

        /// <summary>
        /// Gets or sets whether a node's text can be edited in place (double click).
        /// </summary>
        [DefaultValue(false)]
        public bool AllowNodeEditing
        {
            get { return getBool("AllowNodeEditing"); }
            set { ViewState["AllowNodeEditing"] = value; }
        }

        /// <summary>
        /// Gets or sets whether several nodes can be selected (ctrl + click).
        /// </summary>
        [DefaultValue(false)]
        public bool MultipleSelect
        {
            get { return getBool("MultipleSelect"); }
            set { ViewState["MultipleSelect"] = value; }
        }

        /// <summary>
        /// Gets or sets the name of the global client function called with (tree, args) before
        /// a context menu item acts; args has get_menuItem(), get_node() and set_cancel().
        /// </summary>
        [DefaultValue("")]
        public string OnClientContextMenuItemClicking
        {
            get { return (string)ViewState["OnClientContextMenuItemClicking"] ?? String.Empty; }
            set { ViewState["OnClientContextMenuItemClicking"] = value; }
        }

        /// <summary>
        /// Gets the selected nodes, in tree order.
        /// </summary>
        [Browsable(false)]
        public IList<RadTreeNode> SelectedNodes
        {
            get
            {
                List<RadTreeNode> selected = new List<RadTreeNode>();
                foreach (RadTreeNode node in GetAllNodes())
                {
                    if (node.Selected) selected.Add(node);
                }
                return selected;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets every node of the tree, each before its children.
        /// </summary>
        public IList<RadTreeNode> GetAllNodes()
        {
            List<RadTreeNode> all = new List<RadTreeNode>();
            addAll(_nodes, all);
            return all;
        }

        /// <summary>
        /// Unselects every node.
        /// </summary>
        public void ClearSelectedNodes()
        {
            foreach (RadTreeNode node in GetAllNodes()) node.Selected = false;
        }

        /// <summary>
        /// Gets the nodes as XML: &lt;Tree&gt; holding a &lt;Node&gt; per node, with its Text,
        /// Value (when set), NavigateUrl (when set) and Expanded="True" (when expanded)
        /// attributes and its child nodes inside; no XML declaration.
        /// </summary>
        public string GetXml()
        {
            StringBuilder xml = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (XmlWriter writer = XmlWriter.Create(xml, settings))
            {
                writer.WriteStartElement("Tree");
                writeXml(writer, _nodes);
                writer.WriteEndElement();
            }
            return xml.ToString();
        }

        private static void writeXml(XmlWriter writer, RadTreeNodeCollection nodes)
        {
            foreach (RadTreeNode node in nodes)
            {
                writer.WriteStartElement("Node");
                writer.WriteAttributeString("Text", node.Text);
                if (node.Value.Length > 0) writer.WriteAttributeString("Value", node.Value);
                if (node.NavigateUrl.Length > 0) writer.WriteAttributeString("NavigateUrl", node.NavigateUrl);
                if (node.Expanded) writer.WriteAttributeString("Expanded", "True");
                writeXml(writer, node.Nodes);
                writer.WriteEndElement();
            }
        }

        private static void addAll(RadTreeNodeCollection nodes, List<RadTreeNode> all)
        {
            foreach (RadTreeNode node in nodes)
            {
                all.Add(node);
                addAll(node.Nodes, all);
            }
        }

        #endregion

        #region Data binding

        /// <summary>
        /// Binds the nodes anew from <see cref="DataSourceID"/> or <see cref="DataSource"/>, when
        /// either is set; the nodes are left as they are otherwise.
        /// </summary>
        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            object data = DataSourceID.Length > 0 ? findDataSource() : _dataSource;
            if (data == null) return;

            IHierarchicalDataSource hierarchicalSource = data as IHierarchicalDataSource;
            IHierarchicalEnumerable hierarchical = hierarchicalSource != null
                ? hierarchicalSource.GetHierarchicalView(String.Empty).Select()
                : data as IHierarchicalEnumerable;
            _nodes.Clear();
            if (hierarchical != null)
            {
                bindHierarchical(_nodes, hierarchical);
                return;
            }
            IEnumerable flat = data as IEnumerable;
            if (flat == null || data is string) throw new InvalidOperationException("RadTreeView can only be bound to a hierarchical data source or a list");
            foreach (object dataItem in flat)
            {
                RadTreeNode node = new RadTreeNode();
                node.Text = DataTextField.Length > 0 ? DataBinder.GetPropertyValue(dataItem, DataTextField, null) : Convert.ToString(dataItem, CultureInfo.CurrentCulture);
                node.Value = DataValueField.Length > 0 ? DataBinder.GetPropertyValue(dataItem, DataValueField, null) : node.Text;
                if (DataNavigateUrlField.Length > 0) node.NavigateUrl = DataBinder.GetPropertyValue(dataItem, DataNavigateUrlField, null);
                _nodes.Add(node);
            }
        }

        private object findDataSource()
        {
            string id = DataSourceID;
            Control found = null;
            for (Control container = NamingContainer; container != null && found == null; container = container.NamingContainer)
            {
                found = container.FindControl(id);
                if (container == Page) break;
            }
            if (found == null && Page != null) found = Page.FindControl(id);
            if (found == null) throw new HttpException(String.Format("The data source '{0}' of RadTreeView '{1}' can't be found", id, ID));
            return found;
        }

        private void bindHierarchical(RadTreeNodeCollection nodes, IHierarchicalEnumerable data)
        {
            foreach (object item in data)
            {
                IHierarchyData hierarchyData = data.GetHierarchyData(item);
                if (hierarchyData == null) continue;
                RadTreeNode node = new RadTreeNode();
                XmlElement element = hierarchyData.Item as XmlElement;
                if (element != null)
                {
                    string textAttribute = DataTextField.Length > 0 ? DataTextField : "Text";
                    node.Text = element.HasAttribute(textAttribute) ? element.GetAttribute(textAttribute) : element.Name;
                    node.Value = element.GetAttribute(DataValueField.Length > 0 ? DataValueField : "Value");
                    node.NavigateUrl = element.GetAttribute(DataNavigateUrlField.Length > 0 ? DataNavigateUrlField : "NavigateUrl");
                    bool expanded;
                    if (Boolean.TryParse(element.GetAttribute("Expanded"), out expanded)) node.Expanded = expanded;
                }
                else
                {
                    INavigateUIData navigateData = hierarchyData as INavigateUIData;
                    object dataItem = hierarchyData.Item ?? hierarchyData;
                    node.Text = DataTextField.Length > 0 ? DataBinder.GetPropertyValue(dataItem, DataTextField, null)
                        : navigateData != null ? navigateData.Name : Convert.ToString(dataItem, CultureInfo.CurrentCulture);
                    node.Value = DataValueField.Length > 0 ? DataBinder.GetPropertyValue(dataItem, DataValueField, null)
                        : navigateData != null ? navigateData.Value : node.Text;
                    node.NavigateUrl = DataNavigateUrlField.Length > 0 ? DataBinder.GetPropertyValue(dataItem, DataNavigateUrlField, null)
                        : navigateData != null ? navigateData.NavigateUrl : null;
                }
                nodes.Add(node);
                if (hierarchyData.HasChildren)
                {
                    IHierarchicalEnumerable children = hierarchyData.GetChildren();
                    if (children != null) bindHierarchical(node.Nodes, children);
                }
            }
        }

        #endregion

        #region State and postback

        /// <summary>
        /// Saves the nodes with the control's other state.
        /// </summary>
        protected override object SaveViewState()
        {
            return new Pair(base.SaveViewState(), saveNodes(_nodes));
        }

        /// <summary>
        /// Restores the nodes and the control's other state.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            Pair state = savedState as Pair;
            if (state == null)
            {
                base.LoadViewState(savedState);
                return;
            }
            base.LoadViewState(state.First);
            object[] nodes = state.Second as object[];
            if (nodes == null) return;
            _nodes.Clear();
            loadNodes(_nodes, nodes);
        }

        private static object[] saveNodes(RadTreeNodeCollection nodes)
        {
            object[] saved = new object[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
            {
                RadTreeNode node = nodes[i];
                saved[i] = new object[] { node.Text, node.Value, node.NavigateUrl, node.Expanded, node.Selected, saveNodes(node.Nodes) };
            }
            return saved;
        }

        private static void loadNodes(RadTreeNodeCollection nodes, object[] saved)
        {
            foreach (object[] values in saved)
            {
                RadTreeNode node = new RadTreeNode((string)values[0], (string)values[1]);
                node.NavigateUrl = (string)values[2];
                node.Expanded = (bool)values[3];
                node.Selected = (bool)values[4];
                nodes.Add(node);
                loadNodes(node.Nodes, (object[])values[5]);
            }
        }

        /// <summary>
        /// Takes the selected and expanded nodes from the posted client state
        /// ("selected paths|expanded paths", each path the node's indexes joined by '_').
        /// </summary>
        bool IPostBackDataHandler.LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            string state = postCollection[postDataKey];
            if (state == null || state.IndexOf('|') < 0) return false;
            string[] parts = state.Split('|');
            HashSet<string> selected = new HashSet<string>(parts[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            HashSet<string> expanded = new HashSet<string>(parts[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            applyState(_nodes, String.Empty, selected, expanded);
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        private static void applyState(RadTreeNodeCollection nodes, string parentPath, HashSet<string> selected, HashSet<string> expanded)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                string path = pathOf(parentPath, i);
                nodes[i].Selected = selected.Contains(path);
                nodes[i].Expanded = expanded.Contains(path);
                applyState(nodes[i].Nodes, path, selected, expanded);
            }
        }

        /// <summary>
        /// Raises the event the client posted: "drop|source|destination|position",
        /// "edit|node|text" or "menu|node|menu index|item index".
        /// </summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            if (String.IsNullOrEmpty(eventArgument)) return;
            string[] parts = eventArgument.Split(new char[] { '|' }, 3);
            switch (parts[0])
            {
                case "drop":
                {
                    string[] drop = eventArgument.Split('|');
                    RadTreeViewDropPosition position;
                    RadTreeNode source = drop.Length == 4 ? findNode(drop[1]) : null;
                    if (source == null || !Enum.TryParse(drop[3], out position)) return;
                    RadTreeViewDragDropEventHandler handler = (RadTreeViewDragDropEventHandler)Events[_nodeDropEventKey];
                    if (handler != null) handler(this, new RadTreeNodeDragDropEventArgs(source, findNode(drop[2]), position));
                    break;
                }
                case "edit":
                {
                    RadTreeNode node = parts.Length == 3 ? findNode(parts[1]) : null;
                    if (node == null) return;
                    RadTreeViewEditEventHandler handler = (RadTreeViewEditEventHandler)Events[_nodeEditEventKey];
                    if (handler != null) handler(this, new RadTreeNodeEditEventArgs(node, parts[2]));
                    break;
                }
                case "menu":
                {
                    string[] menu = eventArgument.Split('|');
                    int menuIndex, itemIndex;
                    RadTreeNode node = menu.Length == 4 ? findNode(menu[1]) : null;
                    if (node == null
                        || !Int32.TryParse(menu[2], NumberStyles.None, CultureInfo.InvariantCulture, out menuIndex)
                        || !Int32.TryParse(menu[3], NumberStyles.None, CultureInfo.InvariantCulture, out itemIndex)
                        || menuIndex >= _contextMenus.Count || itemIndex >= _contextMenus[menuIndex].Items.Count) return;
                    RadTreeViewContextMenuEventHandler handler = (RadTreeViewContextMenuEventHandler)Events[_contextMenuItemClickEventKey];
                    if (handler != null) handler(this, new RadTreeViewContextMenuEventArgs(node, _contextMenus[menuIndex].Items[itemIndex]));
                    break;
                }
            }
        }

        /// <summary>
        /// Finds a node by its path (indexes joined by '_'); null when there is none.
        /// </summary>
        private RadTreeNode findNode(string path)
        {
            RadTreeNode node = null;
            RadTreeNodeCollection nodes = _nodes;
            foreach (string part in path.Split('_'))
            {
                int index;
                if (!Int32.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out index) || index >= nodes.Count) return null;
                node = nodes[index];
                nodes = node.Nodes;
            }
            return node;
        }

        private static string pathOf(string parentPath, int index)
        {
            string own = index.ToString(CultureInfo.InvariantCulture);
            return parentPath.Length == 0 ? own : parentPath + "_" + own;
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Registers the client script of the tree.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page == null) return;
            EnsureID();
            Page.ClientScript.GetPostBackEventReference(this, String.Empty);
            StandInScripts.RegisterLibrary(this);
            StringBuilder menus = new StringBuilder("[");
            for (int m = 0; m < _contextMenus.Count; m++)
            {
                if (m > 0) menus.Append(',');
                menus.Append('[');
                for (int i = 0; i < _contextMenus[m].Items.Count; i++)
                {
                    RadMenuItem item = _contextMenus[m].Items[i];
                    if (i > 0) menus.Append(',');
                    menus.Append("{ text: ").Append(StandInScripts.Quote(item.Text))
                        .Append(", value: ").Append(StandInScripts.Quote(item.Value))
                        .Append(", postBack: ").Append(StandInScripts.Bool(item.PostBack)).Append(" }");
                }
                menus.Append(']');
            }
            menus.Append(']');
            StandInScripts.RegisterStartupScript(this, "RadTreeView:" + ClientID, String.Format(
                "TelerikStandIn.initTree({0}, {{ uniqueId: {1}, dragDrop: {2}, edit: {3}, multi: {4}, menus: {5}, onMenuItemClicking: {6} }});",
                StandInScripts.Quote(ClientID), StandInScripts.Quote(UniqueID), StandInScripts.Bool(EnableDragAndDrop),
                StandInScripts.Bool(AllowNodeEditing), StandInScripts.Bool(MultipleSelect), menus,
                StandInScripts.Quote(OnClientContextMenuItemClicking)));
        }

        /// <summary>
        /// Adds the id and class.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (ID == null) writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            string cssClass = CssClass;
            CssClass = String.IsNullOrEmpty(cssClass) ? "RadTreeView" : "RadTreeView " + cssClass;
            base.AddAttributesToRender(writer);
            CssClass = cssClass;
        }

        /// <summary>
        /// Renders the client state field, the nodes and the context menus.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            List<string> selected = new List<string>();
            List<string> expanded = new List<string>();
            collectState(_nodes, String.Empty, selected, expanded);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_ClientState");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, String.Join(",", selected.ToArray()) + "|" + String.Join(",", expanded.ToArray()));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            renderNodes(writer, _nodes, String.Empty, true);

            for (int m = 0; m < _contextMenus.Count; m++)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rtContextMenu");
                if (!String.IsNullOrEmpty(_contextMenus[m].ID)) writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_" + _contextMenus[m].ID);
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "fixed");
                writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "3200");
                writer.AddStyleAttribute("list-style", "none");
                writer.AddStyleAttribute("margin", "0");
                writer.AddStyleAttribute("padding", "2px");
                writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#fff");
                writer.AddStyleAttribute("border", "1px solid #888");
                writer.RenderBeginTag(HtmlTextWriterTag.Ul);
                for (int i = 0; i < _contextMenus[m].Items.Count; i++)
                {
                    writer.AddAttribute("data-item", i.ToString(CultureInfo.InvariantCulture));
                    writer.RenderBeginTag(HtmlTextWriterTag.Li);
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.WriteEncodedText(_contextMenus[m].Items[i].Text);
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
        }

        private void renderNodes(HtmlTextWriter writer, RadTreeNodeCollection nodes, string parentPath, bool visible)
        {
            if (nodes.Count == 0) return;
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rtUL");
            writer.AddStyleAttribute("list-style", "none");
            writer.AddStyleAttribute("margin", "0");
            writer.AddStyleAttribute("padding-left", parentPath.Length == 0 ? "0" : "1.2em");
            if (!visible) writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            for (int i = 0; i < nodes.Count; i++)
            {
                RadTreeNode node = nodes[i];
                string path = pathOf(parentPath, i);
                writer.AddAttribute("data-path", path);
                writer.AddAttribute("data-value", node.Value);
                writer.AddAttribute("data-selected", node.Selected ? "1" : "0");
                writer.AddAttribute("data-expanded", node.Expanded ? "1" : "0");
                writer.RenderBeginTag(HtmlTextWriterTag.Li);

                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rtTop");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.AddAttribute(HtmlTextWriterAttribute.Class, node.Nodes.Count > 0 ? "rtToggle" : "rtSpacer");
                writer.AddStyleAttribute("display", "inline-block");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "1em");
                if (node.Nodes.Count > 0) writer.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "pointer");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                if (node.Nodes.Count > 0) writer.Write(node.Expanded ? "&#8722;" : "+");
                writer.RenderEndTag();
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "rtIn");
                if (EnableDragAndDrop) writer.AddAttribute("draggable", "true");
                if (node.Selected) writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#cde");
                if (node.NavigateUrl.Length > 0)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, ResolveUrl(node.NavigateUrl));
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                }
                else
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                }
                writer.WriteEncodedText(node.Text);
                writer.RenderEndTag();
                writer.RenderEndTag();

                renderNodes(writer, node.Nodes, path, node.Expanded);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        private static void collectState(RadTreeNodeCollection nodes, string parentPath, List<string> selected, List<string> expanded)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                string path = pathOf(parentPath, i);
                if (nodes[i].Selected) selected.Add(path);
                if (nodes[i].Expanded) expanded.Add(path);
                collectState(nodes[i].Nodes, path, selected, expanded);
            }
        }

        #endregion

        private bool getBool(string key)
        {
            object value = ViewState[key];
            return value != null && (bool)value;
        }
    }
}
