<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_StyledPanel" %>
<div class="<%= GetClassName() %>">
    <div class="boxHeader"><asp:PlaceHolder ID="HeaderContainerID" runat="server" /></div>
    <div class="boxContent"><asp:PlaceHolder ID="ContentContainerID" runat="server" /></div>
</div>
