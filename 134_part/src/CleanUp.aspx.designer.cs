public partial class Root_Admin_CleanUp
{
    protected System.Web.UI.WebControls.TextBox txtSearch;
    protected Root_Admin_Controls_ddSubscriptionLevel ddSubscriptionLevel1;
    protected System.Web.UI.WebControls.Button btnReset;
    protected System.Web.UI.WebControls.GridView GridView1;
}
