<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_FormFields_fieldMultipleChoice" %>
<asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatLayout="Flow" />
<asp:RequiredFieldValidator ID="rfvRadioButtonList" runat="server" ControlToValidate="RadioButtonList1" Display="Dynamic" />
