<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_FormFields_fieldPhone" %>
<asp:Panel ID="panelNumber" runat="server" CssClass="fieldPhone">
    <zalnoRo:TextBoxPlus ID="txtPhone" runat="server" Columns="20" />
    <asp:RequiredFieldValidator ID="rfvPhone" runat="server" ControlToValidate="txtPhone" Display="Dynamic" />
    <asp:RegularExpressionValidator ID="revPhone" runat="server" ControlToValidate="txtPhone" ValidationExpression="^\+?[\d\s\-\.\(\)/]+$" Display="Dynamic" Text="*" />
    <zalnoRo:TextBoxPlus ID="txtExtension" runat="server" Columns="5" />
    <asp:RegularExpressionValidator ID="revExtension" runat="server" ControlToValidate="txtExtension" ValidationExpression="^\d+$" Display="Dynamic" Text="*" />
</asp:Panel>
