/*
 * Binds a RadTreeView to an XML file and lets users rearrange and edit the tree, then returns the
 * result as XML. Calling DataBind on the control runs LoadFile, which resolves the file path,
 * points XmlDataSource1 at it and binds the tree. Server handlers move, rename, add or remove
 * nodes. GetXml serializes the current tree and, when an XSLT path is set, transforms it. Each
 * prerender registers the client script that handles Rename and Delete in the browser before any
 * postback.
 */
using System;
using System.IO;
using System.Web.UI;
using Telerik.Web.UI;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;
using MediaLibrarianCore;
using System.Linq;
using System.Collections.Generic;

public partial class Root_Setup_Controls_editXml : System.Web.UI.UserControl
{
    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    /// <summary>
    /// Gets the tree control.
    /// </summary>
    /// <value><see cref="RadTreeView" /> object</value>
    public RadTreeView TreeViewControl { get { return TreeView1; } }

    /// <summary>
    /// Path to Xml file that is used as tree nodes source
    /// </summary>
    /// <value>Xml file path</value>
    public string DataSourceXmlFilePath { get; set; }

    /// <summary>
    /// Gets or sets the Xslt file path that is used to transform tree's Xml output
    /// </summary>
    /// <value>Xslt file path</value>
    public string DataSourceXsltFilePath
    {
        // Kept in ViewState so it survives postbacks. DataSourceXmlFilePath is a plain
        // auto-property, so it has to be set again on each request before data binding.
        get { return (string)ViewState["XsltFilePath"]; }
        set { ViewState["XsltFilePath"] = value; }
    }

    /// <summary>
    /// Gets the XML after node manipulations (drag and drop or edit) are performed and/or
    /// if <see cref="DataSourceXsltFilePath" /> is set - also XSLT transformation is applied
    /// </summary>
    /// <returns>Xml string</returns>
    public string GetXml()
    {
        // The tree's current state, with all moves and edits, is serialized first. With no XSLT
        // path, this raw XML is returned unchanged.
        string treeViewXml = TreeView1.GetXml();

        //no need for Xslt transformation
        if (String.IsNullOrEmpty(DataSourceXsltFilePath)) return treeViewXml;

        // A rooted path is used as is. A relative one is resolved against the application with
        // MapPath.
        string xsltPath = Path.IsPathRooted(DataSourceXsltFilePath) ? DataSourceXsltFilePath :
            MapPath(DataSourceXsltFilePath);

        if (!System.IO.File.Exists(xsltPath))
            throw new IOException(String.Format("Xslt file: '{0}' does not exist", xsltPath));
        // The stylesheet is loaded again on every call. Output goes to a StringWriterWithEncoding
        // created with UTF-8, and its text is returned.
        XslTransform xslt = new XslTransform();
        xslt.Load(xsltPath);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(treeViewXml);
        StringWriterWithEncoding sw = new StringWriterWithEncoding(Encoding.UTF8);
        xslt.Transform(doc, null, sw);
        return sw.ToString();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnDataBinding(EventArgs e)
    {
        base.OnDataBinding(e);
        // The tree is loaded only through data binding. LoadFile throws IOException when the path
        // is empty or the file does not exist.
        LoadFile();
    }

    protected void RadTreeView1_NodeDrop(object sender, RadTreeNodeDragDropEventArgs e)
    {
        RadTreeNode destNode = e.DestDragNode;
        if (null == destNode) return;

        RadTreeNode sourceNode = e.SourceDragNode;
        RadTreeViewDropPosition dropPosition = e.DropPosition;

        // With zero or one selected node, only the dragged node moves. Otherwise every selected
        // node moves to the same destination and position. For example, with A, B and C selected
        // and dropped Below X, each is inserted right after X in turn, so they end up as X, C, B,
        // A.
        if (sourceNode.TreeView.SelectedNodes.Count <= 1)
            PerformDragAndDrop(dropPosition, sourceNode, destNode);
        else if (sourceNode.TreeView.SelectedNodes.Count > 1)
        {
            foreach (RadTreeNode selectedNode in sourceNode.TreeView.SelectedNodes)
            {
                PerformDragAndDrop(dropPosition, selectedNode, destNode);
            }
        }
        // The destination is expanded so the moved nodes are visible. The selection is cleared so
        // the next drag starts fresh.
        destNode.Expanded = true;
        sourceNode.TreeView.ClearSelectedNodes();
    }

    private static void PerformDragAndDrop(RadTreeViewDropPosition dropPosition, RadTreeNode sourceNode,
        RadTreeNode destNode)
    {
        switch (dropPosition)
        {
            case RadTreeViewDropPosition.Over:
                // Dropping a node onto its own descendant would create a cycle, so that drop is
                // ignored. Above and Below make the same check.
                if (!sourceNode.IsAncestorOf(destNode))
                {
                    //Remove the node from its treeview or parent node
                    sourceNode.Owner.Nodes.Remove(sourceNode);

                    //Append the dragged node to the desitination node
                    destNode.Nodes.Add(sourceNode);
                }
                break;
            case RadTreeViewDropPosition.Above:
                if (sourceNode.IsAncestorOf(destNode)) break;
                // The node is detached from its current owner before it is inserted as a sibling,
                // so it never sits in two node collections at once.
                sourceNode.Owner.Nodes.Remove(sourceNode);
                destNode.InsertBefore(sourceNode);
                break;
            case RadTreeViewDropPosition.Below:
                if (sourceNode.IsAncestorOf(destNode)) break;
                sourceNode.Owner.Nodes.Remove(sourceNode);
                destNode.InsertAfter(sourceNode);
                break;
        }
    }

    protected void RadTreeView1_NodeEdit(object sender, RadTreeNodeEditEventArgs e)
    {
        RadTreeNode node = (e.Node);
        string text = e.Text;
        node.Text = text;
    }

    protected void RadTreeView1_ContextMenuItemClick(object sender, RadTreeViewContextMenuEventArgs e)
    {
        RadTreeNode newChildNode;
        switch (e.MenuItem.Value)
        {
            case "Add":
                // A new child gets the text "New " plus its parent's text and a value one above
                // the largest value in the tree. Its value is then used to find it on the client
                // and open it for editing.
                newChildNode = new RadTreeNode("New " + e.Node.Text, getNextNodeValue().ToString());
                e.Node.Nodes.Add(newChildNode);
                e.Node.Expanded = true;
                startNodeInEditMode(newChildNode.Value);
                break;
            case "Rename":
                // The node's text is set to the menu item's own text.
                e.Node.Text = e.MenuItem.Text;
                break;
            case "Delete":
                e.Node.Remove();
                break;
        }
    }

    //Bind the TreeView to a datasource and expand all nodes 
    private void LoadFile()
    {
        if (string.IsNullOrEmpty(DataSourceXmlFilePath))
        {
            throw new IOException("DataSourceXmlFilePath can not be empty");
        }
        //If a relative path is passed calculate the absolute path
        string xmlPath = Path.IsPathRooted(DataSourceXmlFilePath) ? DataSourceXmlFilePath : MapPath(DataSourceXmlFilePath);

        if (!File.Exists(xmlPath)) throw new IOException(String.Format("Xml file: '{0}' does not exist", xmlPath));
        XmlDataSource1.DataFile = xmlPath;
        TreeView1.DataSourceID = XmlDataSource1.ID;
        TreeView1.DataBind();
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        registerClientScript();
    }

    private int getNextNodeValue()
    {
        IList<RadTreeNode> nodes = TreeView1.GetAllNodes();
        // Every node value must parse as an integer, because int.Parse throws otherwise. For
        // values 1, 4 and 7, the next value is 8.
        int maxNodeValue = nodes.Max(node => int.Parse(node.Value));
        return maxNodeValue + 1;
    }

    private void startNodeInEditMode(string nodeValue)
    {
        // Runs once on client load: it finds the node by value, starts inline editing, and then
        // removes its own load handler so it does not run again.
        string jsScript = @"Sys.Application.add_load(editNode); function editNode(){ ";
        jsScript += @"var tree = $find(""" + TreeView1.ClientID + @""");";
        jsScript += "var node = tree.findNodeByValue('" + nodeValue + "');";
        jsScript += @"if (node) node.startEdit();";
        jsScript += @"Sys.Application.remove_load(editNode);};";
        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "nodeEdit", jsScript, true);
    }

    private void registerClientScript()
    {
        // Doubled braces escape the format string, and {0} receives the translated confirmation
        // text. Rename is handled only in the browser by starting inline edit and cancelling the
        // postback. Delete posts back only when the user confirms.
        string script = string.Format(@"function onClientContextMenuItemClicking(sender, args) {{
        var menuItem = args.get_menuItem();
        var treeNode = args.get_node();
        menuItem.get_menu().hide();
        switch (menuItem.get_value()) {{
            case ""Rename"":
                treeNode.startEdit();
                args.set_cancel(true);
                break;
            case ""Delete"":
                var result = confirm(""{0} '"" + treeNode.get_text() + ""'"");
                args.set_cancel(!result);
                break;
        }}
      }}", TH.Translate(this, "Text_AreYouSureYouWantToDelete"));
        // Registered under the key "TreeMenu" on every prerender, so the handler exists after each
        // postback.
        ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "TreeMenu", script, true);
    }
}
