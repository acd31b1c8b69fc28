<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_noBot" %>
<ajaxToolkit:NoBot ID="NoBot1" runat="server" />
<asp:Label ID="labMessage" runat="server" CssClass="error" />
