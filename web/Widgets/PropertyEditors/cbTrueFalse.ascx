<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_PropertyEditors_cbTrueFalse" %>
<asp:DropDownList ID="ddTrueFalse" runat="server" />
