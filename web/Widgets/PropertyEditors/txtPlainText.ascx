<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_PropertyEditors_txtPlainText" %>
<zalnoRo:TextBoxPlus ID="txtPlainText" runat="server" Columns="40" />
