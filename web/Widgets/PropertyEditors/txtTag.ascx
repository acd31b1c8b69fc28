<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_PropertyEditors_txtTag" %>
<zalnoRo:TextBoxPlus ID="txtTag" runat="server" Columns="20" />
