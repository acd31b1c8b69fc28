<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_PropertyEditors_txtTime" %>
<telerik:RadTimePicker ID="txtTime" runat="server" />
