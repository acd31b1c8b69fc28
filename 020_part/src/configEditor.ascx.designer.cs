public partial class Root_Admin_Controls_configEditor
{
    protected System.Web.UI.WebControls.GridView GridView1;
}
