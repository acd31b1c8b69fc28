<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.ConfigEditorValueControl" %>
<asp:PlaceHolder ID="PlaceHolder1" runat="server" />
