public partial class Root_Admin_CleanUsers
{
    protected System.Web.UI.WebControls.GridView GridView1;
}
