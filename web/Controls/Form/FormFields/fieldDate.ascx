<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_FormFields_fieldDate" %>
<zalnoRo:DatePicker ID="DatePicker1" runat="server" />
<asp:RequiredFieldValidator ID="rfvDate" runat="server" ControlToValidate="DatePicker1" Display="Dynamic" />
