public partial class Admin_ManageNotifications
{
    protected System.Web.UI.WebControls.Repeater rptNotificationsInbound;
    protected System.Web.UI.WebControls.PlaceHolder phOutbound;
    protected System.Web.UI.WebControls.Repeater rptNotificationsOutbound;
}
