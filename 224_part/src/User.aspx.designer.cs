public partial class ContentPages_User
{
    protected global::Controls_Membership_viewUser viewUser1;
}
