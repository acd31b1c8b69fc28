<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="listAnnouncements" Src="~/Controls/Announcement/listAnnouncements.ascx" %>
<%-- Test page: the home page's announcements as Root_Default binds them. --%>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    listAnnouncements1.DataSource = MediaLibrarianCore.AnnouncementManager.Instance.RetrieveForNotHiddenSites(MediaLibrarianCore.Helpers.ConfigHelper.Announcements.HowMany);
    listAnnouncements1.DataBind();
}
</script>
<html><body><form id="form1" runat="server"><uc:listAnnouncements ID="listAnnouncements1" runat="server" /></form></body></html>
