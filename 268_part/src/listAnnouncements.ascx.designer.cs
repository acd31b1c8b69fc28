public partial class Controls_Announcement_listAnnouncements
{
    protected System.Web.UI.WebControls.Repeater rptAnnouncements;
}
