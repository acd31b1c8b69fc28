<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebParts_LatestMedia" %>
<h3 class="widgetTitle"><asp:Literal ID="litLatest" runat="server" /></h3>
<img id="imgProgressLatest" runat="server" src="~/Pictures/progress.gif" alt="..." class="frameProgress" />
<iframe id="frameLatest" runat="server" class="widgetFrame" frameborder="0" scrolling="no" width="100%"></iframe>
