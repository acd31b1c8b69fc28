<%@ Page Language="C#" AutoEventWireup="true" Inherits="RecentComments" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Recent comments</title></head>
<body class="frameContent">
    <form id="form1" runat="server">
        <asp:Repeater ID="dlRecentComments" runat="server">
            <HeaderTemplate><ul class="recentComments"></HeaderTemplate>
            <ItemTemplate>
                <li>
                    <img src='<%# ResolveUrl(GetThumbnailURL((MediaLibrarianCore.Feedback)Container.DataItem)) %>' alt="" />
                    <span class="name"><%# HttpUtility.HtmlEncode((string)Eval("Name")) %></span>
                    <span class="when"><%# Eval("Created", "{0:g}") %></span>
                    <div class="comment"><%# Eval("Comments") %></div>
                </li>
            </ItemTemplate>
            <FooterTemplate></ul></FooterTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
