public partial class Controls_Site_rblSiteAccessLevel
{
    protected System.Web.UI.WebControls.RadioButtonList rblAccess;
    protected System.Web.UI.WebControls.PlaceHolder phAllowPublicComments;
    protected System.Web.UI.WebControls.CheckBox cbDoNotAllowPublicComments;
    protected System.Web.UI.WebControls.PlaceHolder phAllowPublicCommentsScript;
    protected System.Web.UI.WebControls.PlaceHolder phAllowPublicCommentsScriptFunction;
}
