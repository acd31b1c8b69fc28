<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_ToolsMenu" %>
<div class="toolsMenu">
    <asp:PlaceHolder ID="phRightToolsMenu" runat="server" />
</div>
