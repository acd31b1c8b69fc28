<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebParts_RecentComments" %>
<div class="frameWidget">
    <img id="imgProgressRecentComments" runat="server" src="~/Pictures/progress.gif" alt="..." />
    <iframe id="frameComments" runat="server" class="widgetFrame" style="visibility:hidden" frameborder="0" width="100%"></iframe>
</div>
