public partial class Controls_Membership_retrievePassword
{
    protected global::Controls_Membership_userSitePassword userSitePassword1;
    protected global::zalnoRo.WebControls.TextBoxPlus txtUserOrEmail;
    protected global::System.Web.UI.WebControls.Panel panelMain;
    protected global::UserControls.Controls_InlineMessage InlineMessage1;
    protected global::System.Web.UI.WebControls.PlaceHolder phUserOrEmail;
}
