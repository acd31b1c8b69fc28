<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Membership_listUsers" %>
<%@ Register TagPrefix="uc" TagName="emptyContent" Src="~/Controls/emptyContent.ascx" %>
<%@ Register TagPrefix="uc" TagName="imgUserThumbnail" Src="~/Controls/Membership/imgUserThumbnail.ascx" %>
<asp:Repeater ID="rptUsers" runat="server">
    <HeaderTemplate><ul class="users"></HeaderTemplate>
    <ItemTemplate>
        <li class="user<%# GetCurrentMemberClass((MediaLibrarianCore.User)Container.DataItem) %>">
            <uc:imgUserThumbnail ID="imgUserThumbnail1" runat="server" DataSource='<%# (MediaLibrarianCore.User)Container.DataItem %>' />
            <%# HttpUtility.HtmlEncode(((MediaLibrarianCore.User)Container.DataItem).GetName()) %>
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<uc:emptyContent ID="EmptyContent1" runat="server" Visible="false" />
