public partial class Root_Setup_Controls_editXml
{
    protected Telerik.Web.UI.RadTreeView TreeView1;
    protected System.Web.UI.WebControls.XmlDataSource XmlDataSource1;
}
