public partial class Admin_ChangeMediaFilePaths
{
    protected System.Web.UI.WebControls.TextBox txtRootedPathToReplace;

    protected System.Web.UI.WebControls.Literal Literal1;
}
