<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_LatestBlogPosts" %>
<div class="frameWidget">
    <h3><asp:Literal ID="litLatest" runat="server" /></h3>
    <img id="imgProgressLatestBlogPosts" runat="server" src="~/Pictures/progress.gif" alt="..." />
    <iframe id="frameLatestBlogPosts" runat="server" class="widgetFrame" style="visibility:hidden" frameborder="0" width="100%"></iframe>
</div>
