public partial class Controls_wizardCreateNewSite
{
    protected UserControls.Controls_InlineMessage InlineMessage1;
    protected System.Web.UI.WebControls.Panel panelMain;
    protected Controls_siteName SiteName1;
    protected UserControls.ddSiteTemplate ddSiteTemplate1;
    protected Controls_Site_rblSiteAccessLevel rblSiteAccessLevel;
    protected Controls_createNewUserSmall createNewUserSmall1;
    protected System.Web.UI.WebControls.CheckBox cbTOS;
    protected System.Web.UI.WebControls.HyperLink hlTOS;
    protected System.Web.UI.WebControls.Panel panelConfirmation;
    protected System.Web.UI.WebControls.HyperLink hlURL;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divEmailConfirm;
    protected System.Web.UI.WebControls.Literal litEmail;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divPasswordDetails;
    protected System.Web.UI.WebControls.Literal litPassword;
    protected System.Web.UI.WebControls.HyperLink hlChangePassword;
}
