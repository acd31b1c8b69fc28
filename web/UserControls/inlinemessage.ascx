<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.Controls_InlineMessage" %>
<div id="panelMessage" runat="server" class="inlineMessage">
    <asp:Label ID="labMessage" runat="server" />
</div>
