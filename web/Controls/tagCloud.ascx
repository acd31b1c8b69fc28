<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_tagCloud" %>
<asp:Repeater ID="rptTags" runat="server">
    <HeaderTemplate><div class="tagCloud"></HeaderTemplate>
    <ItemTemplate><a class='<%# GetCssClass((string)Eval("Key"), (string)Eval("Value")) %>' href='<%# "?tag=" + HttpUtility.UrlEncode((string)Eval("Key")) %>'><%# HttpUtility.HtmlEncode((string)Eval("Key")) %></a> </ItemTemplate>
    <FooterTemplate></div></FooterTemplate>
</asp:Repeater>
