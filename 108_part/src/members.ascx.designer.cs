public partial class Widgets_Users
{
    protected Controls_Membership_listUsers listUsers1;
}
