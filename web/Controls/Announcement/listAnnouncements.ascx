<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Announcement_listAnnouncements" %>
<asp:Repeater ID="rptAnnouncements" runat="server">
    <HeaderTemplate><ul class="announcements"></HeaderTemplate>
    <ItemTemplate>
        <li class="announcement">
            <asp:HyperLink ID="hlSite" runat="server" NavigateUrl='<%# "~/" + Eval("SiteName") + "/" %>' Text='<%# HttpUtility.HtmlEncode((string)Eval("SiteName")) %>' />:
            <%# HttpUtility.HtmlEncode((string)Eval("Description")) %>
            <span class="announcementWhen"><%# Eval("CreatedTime", "{0:g}") %></span>
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
