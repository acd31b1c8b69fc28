public partial class Controls_ToolsMenu
{
    protected System.Web.UI.WebControls.PlaceHolder phRightToolsMenu;
}
