<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_FormFields_fieldName" %>
<asp:Panel ID="panelName" runat="server" CssClass="fieldName">
    <zalnoRo:TextBoxPlus ID="txtFirstName" runat="server" Columns="15" />
    <asp:RequiredFieldValidator ID="rfvFirstName" runat="server" ControlToValidate="txtFirstName" Display="Dynamic" />
    <zalnoRo:TextBoxPlus ID="txtLastName" runat="server" Columns="20" />
    <asp:RequiredFieldValidator ID="rfvLastName" runat="server" ControlToValidate="txtLastName" Display="Dynamic" />
</asp:Panel>
