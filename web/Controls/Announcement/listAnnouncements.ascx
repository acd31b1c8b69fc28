<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Announcement_listAnnouncements" %>
<asp:Repeater ID="rptAnnouncements" runat="server">
    <HeaderTemplate><ul class="announcements"></HeaderTemplate>
    <ItemTemplate>
        <li>
            <a href='<%# ResolveUrl("~/" + Eval("SiteName") + "/") %>'><%# HttpUtility.HtmlEncode((string)Eval("SiteName")) %></a>
            <span class="announcement"><%# HttpUtility.HtmlEncode((string)Eval("Description")) %></span>
            <span class="when"><%# Eval("CreatedTime", "{0:g}") %></span>
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
