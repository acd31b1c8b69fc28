<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_viewFormField" %>
<asp:PlaceHolder ID="phField" runat="server" />
