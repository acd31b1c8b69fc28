<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_wndIFrame" %>
<telerik:RadWindow ID="wndIFrame" runat="server" Modal="true" />
