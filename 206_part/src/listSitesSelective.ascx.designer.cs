public partial class Root_Admin_Controls_listSitesSelective
{
    protected System.Web.UI.WebControls.GridView GridView1;
    protected System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
}
