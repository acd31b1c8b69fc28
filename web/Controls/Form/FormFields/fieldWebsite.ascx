<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_FormFields_fieldWebsite" %>
<zalnoRo:TextBoxPlus ID="txtWebsite" runat="server" Columns="40" />
<asp:RequiredFieldValidator ID="rfvWebsite" runat="server" ControlToValidate="txtWebsite" Display="Dynamic" />
