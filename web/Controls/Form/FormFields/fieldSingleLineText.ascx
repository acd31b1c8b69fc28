<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_FormFields_fieldSingleLineText" %>
<zalnoRo:TextBoxPlus ID="txtLine" runat="server" Columns="40" />
<asp:RequiredFieldValidator ID="rfvLine" runat="server" ControlToValidate="txtLine" Display="Dynamic" />
<asp:RegularExpressionValidator ID="revLine" runat="server" ControlToValidate="txtLine" Display="Dynamic" Text="*" />
