public partial class Root_Admin_CreateMasterAdmin
{
    protected UserControls.Controls_InlineMessage InlineMessage1;
    protected Controls_createNewUserSmall createNewUserSmall1;
    protected System.Web.UI.WebControls.Button btnCreate;
    protected System.Web.UI.WebControls.Panel panelMain;
    protected System.Web.UI.WebControls.Panel panelConfirm;
}
