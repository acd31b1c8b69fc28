public partial class ProfilePage
{
    protected global::Controls_Membership_editUser editUser1;
    protected global::MediaLibrarian.WebCode.InstanceBoundUserControl<global::MediaLibrarianCore.Site, string> currentSubscriptionInfo1;
    protected global::UserControls.Controls_InlineMessage InlineMessage1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fsSubscriptionInfo;
}
