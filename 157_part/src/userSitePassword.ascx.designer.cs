using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using zalnoRo.WebControls;

public partial class Controls_Membership_userSitePassword
{
    protected HiddenField hfSiteName;
    protected TextBoxPlus txtUserNameOrEmail;
    protected UpdateProgress UpdateProgress1;
    protected RequiredFieldValidator rfvUserName;
    protected TextBoxPlus txtPassword;
    protected RequiredFieldValidator rfvPassword;
    protected HtmlGenericControl liPwd;
    protected DropDownList ddSites;
    protected RequiredFieldValidator rfvSites;
    protected HtmlGenericControl liSites;
    protected HiddenField hfSelectedSite;
}
