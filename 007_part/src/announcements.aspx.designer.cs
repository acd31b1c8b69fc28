public partial class AnnouncementsPage
{
    protected Controls_Announcement_editAnnouncement editAnnouncement1;
    protected Controls_Announcement_listAnnouncements listAnnouncements1;
}
