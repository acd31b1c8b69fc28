<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_FormFields_fieldNumber" %>
<zalnoRo:TextBoxPlus ID="txtNumber" runat="server" Columns="10" />
<asp:RequiredFieldValidator ID="rfvNumber" runat="server" ControlToValidate="txtNumber" Display="Dynamic" />
<asp:CompareValidator ID="cmvNumber" runat="server" ControlToValidate="txtNumber" Operator="DataTypeCheck" Type="Double" Display="Dynamic" Text="*" />
