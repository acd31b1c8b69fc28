<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Canvas" %>
<div class="canvas">
    <h2 class="canvasTitle"><asp:Literal ID="litTitle" runat="server" /></h2>
    <asp:Panel ID="panelFrame" runat="server" CssClass="canvasFrame" />
</div>
