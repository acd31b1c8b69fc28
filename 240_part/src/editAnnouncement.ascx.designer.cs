public partial class Controls_Announcement_editAnnouncement
{
    protected System.Web.UI.WebControls.TextBox txtMessage;
}
