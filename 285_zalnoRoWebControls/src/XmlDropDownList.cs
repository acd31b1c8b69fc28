/*
 * Fills a DropDownList from a tree of XML elements, or from a flat source when that isn't
 * possible. When hierarchical binding is on and DataSourceID resolves to an
 * IHierarchicalDataSource, OnDataBinding walks the root nodes and buildPath recurses depth-first,
 * adding one item per element that carries the DataTextField attribute. Each item's text is
 * indented by repeating NestingPrefix according to the node's depth. The three settings live in
 * ViewState with defaults supplied by their getters.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;


namespace zalnoRo.WebControls
{
    /// <summary>
    /// Selects each item's value: the node's Path, the DataTextField attribute, or the
    /// DataValueField attribute falling back to the DataTextField attribute.
    /// </summary>
    public enum HierarchicalValueModes { DataValueField, DataTextField, NodePath }

    [ToolboxData("<{0}:XmlDropDownList runat=\"server\" ID=\"XmlDropDownList1\"></{0}:XmlDropDownList>")]
    public class XmlDropDownList : DropDownList
    {
        /// <summary>
        /// Indent text built per node in buildPath and reset to empty after each node's item is
        /// added, so depth never carries over between nodes.
        /// </summary>
        private string _prefix;

        /// <summary>
        /// Gets or sets the nesting prefix.
        /// </summary>
        /// <value>This value is used to visualize the nesting gaps</value>
        [Themeable(true),
        Bindable(true),
        Description("String used to visualize nesting gaps"),
        Category("Appearance"),
        DefaultValue("&nbsp;&nbsp;&middot;&nbsp;")]

        public string NestingPrefix
        {
            get
            {
                // Stored HTML-encoded; buildPath decodes it before use.
                return (this.ViewState["NestingPrefix"] == null)
                    ? "&nbsp;&nbsp;&middot;&nbsp;"
                    : (string)this.ViewState["NestingPrefix"];
            }

            set
            {
                this.ViewState["NestingPrefix"] = value;
            }
        }

        [Category("Data"),
        Description("Modes that determine how data value fields are computed for binding with hierarchical data source."),
        DefaultValue(HierarchicalValueModes.NodePath),
        Themeable(false),
        Bindable(true)]
        public HierarchicalValueModes HierarchicalValueModes
        {
            get
            {
                // With no stored value, items take the node path as their value.
                return (this.ViewState["HierarchicalValueModes"] == null) ? HierarchicalValueModes.NodePath : (HierarchicalValueModes)this.ViewState["HierarchicalValueModes"];
            }

            set
            {
                this.ViewState["HierarchicalValueModes"] = value;
            }
        }

        [DefaultValue(true),
        Description("Determines whether to enable special hierarchical binding. If false control performs default, flat binding."),
        Bindable(true),
        Themeable(false),
        Category("Data")]
        public bool HierarchicalBindingEnabled
        {
            get
            {
                // Unset means hierarchical binding is tried first.
                return (this.ViewState["HierarchicalBindingEnabled"] == null) 
                    ? true
                    : (bool)this.ViewState["HierarchicalBindingEnabled"];
            }

            set
            {
                this.ViewState["HierarchicalBindingEnabled"] = value;
            }
        }

        /// <summary>
        /// Performs databinding.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();
        }

        protected override void OnDataBinding(EventArgs e)
        {
            if (HierarchicalBindingEnabled)
            {
                // The lookup result decides the branch: a hierarchical source takes the tree path,
                // and anything else (including no match) falls back to flat binding.
                Control _dataSourceObject = this.FindControl(this.DataSourceID);

                if (_dataSourceObject is IHierarchicalDataSource)
                {
                    IHierarchicalDataSource _dsother = _dataSourceObject as IHierarchicalDataSource;

                    //' Binding to XML data (IHierarchicalDataSource)
                    //' Retrieving the IHierarchicalDataSource instance from the
                    //' configured data source at the specified path.
                    HierarchicalDataSourceView _dataSourceView = _dsother.GetHierarchicalView("/");

                    //' Retrieving the hierarchical enumerable object from the
                    //' IHierarchicalDataSource instance.
                    IHierarchicalEnumerable _enumerable = _dataSourceView.Select();
                    System.Collections.IEnumerator _enumerator = _enumerable.GetEnumerator();

                    // Only root nodes are enumerated here; buildPath reaches all descendants. Any
                    // node whose item is not an XmlElement stops binding with
                    // NotSupportedException.
                    while (_enumerator.MoveNext())
                    {
                        IHierarchyData node = _enumerable.GetHierarchyData(_enumerator.Current);
                        
                        if(node.Item is XmlElement)
                        {
                            buildPath(node);
                        }
                        else {throw new NotSupportedException("Binding hierarchical data other than XML is not supported.");}
                    }
                    
                }
                else
                {
                    //No hierarchical data source. Proceed to default, flat binding.
                    base.OnDataBinding(e);
                }
            }
            else {base.OnDataBinding(e);}

        }

        /// <summary>
        /// Databinds the control again
        /// </summary>
        public void ReBind()
        {
            // The hierarchical path appends to Items, so clearing first keeps a rebind from
            // duplicating entries.
            this.Items.Clear();
            this.DataBind();
        }

        /// <summary>
        /// Adds a list item for the node using <param>DataTextField</param> and recursively performs this action on child nodes.
        /// Recursion iterates over all child nodes.
        /// </summary>
        private void buildPath(IHierarchyData node)
        {
            string _hierarchyPath = node.Path;
            // Example: a path with three non-empty segments gives _lvl 2, so the loop runs once
            // and the item gets one prefix; paths with one or two segments get no prefix.
            string[] parts = _hierarchyPath.Split(new char[1] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            int _lvl = parts.Length - 1;

            for (int i = 1; i < _lvl; i++)
            {
                _prefix += NestingPrefix;
            }

            // ListItem text is HTML-encoded when rendered, so entities such as &nbsp; are decoded
            // into characters here to avoid showing them literally.
            _prefix = this.Page.Server.HtmlDecode(_prefix);
            XmlElement elem = node.Item as XmlElement;

            // An element without the text attribute adds no item, but its children are still
            // visited below.
            if (elem.HasAttribute(this.DataTextField))
            {
                switch (this.HierarchicalValueModes)
                {
                    case HierarchicalValueModes.NodePath:
                        // The value is the node path, which identifies the node's position in the
                        // tree.
                        this.Items.Add(new ListItem(String.Format("{0}{1}", _prefix, elem.Attributes[this.DataTextField].Value), node.Path));
                        break;
                    
                    case HierarchicalValueModes.DataTextField:
                        this.Items.Add(new ListItem(String.Format("{0}{1}", _prefix, elem.Attributes[this.DataTextField].Value), elem.Attributes[this.DataTextField].Value));
                        break;
                    case HierarchicalValueModes.DataValueField:
                        // If the element lacks the DataValueField attribute, the text attribute
                        // doubles as the value.
                        this.Items.Add(new ListItem(String.Format("{0}{1}", _prefix, elem.Attributes[this.DataTextField].Value),
                        elem.HasAttribute(this.DataValueField) ? elem.Attributes[this.DataValueField].Value : elem.Attributes[this.DataTextField].Value));
                        break;

                    default:
                        // Reached only for a mode value outside the defined enum members.
                        throw new NotSupportedException();
                }
            }
            // Cleared before recursing so each child builds its own prefix from its own depth.
            _prefix = String.Empty;
            if (node.HasChildren)
            {
                System.Collections.IEnumerator _enum = node.GetChildren().GetEnumerator();
                while (_enum.MoveNext())
                {

                    // Items come back from the children enumeration as raw objects and are wrapped
                    // as IHierarchyData; recursing here places each child directly after its
                    // parent in the list.
                    IHierarchyData node1 = node.GetChildren().GetHierarchyData(_enum.Current);
                    buildPath(node1);
                }
            }
        }
    }
}
