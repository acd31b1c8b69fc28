<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_PropertylEditors_ddNumber" %>
<asp:DropDownList ID="ddList" runat="server" />
