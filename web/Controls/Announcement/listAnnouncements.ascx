<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Announcement_listAnnouncements" %>
<%@ Register TagPrefix="uc" TagName="viewAnnouncement" Src="~/Controls/Announcement/viewAnnouncement.ascx" %>
<asp:Repeater ID="rptAnnouncements" runat="server">
    <HeaderTemplate><ul class="announcements"></HeaderTemplate>
    <ItemTemplate>
        <li><uc:viewAnnouncement ID="viewAnnouncement1" runat="server" DataSource='<%# Container.DataItem %>' /></li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
