<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_FormFields_fieldAddress" %>
<%@ Register TagPrefix="uc" TagName="ddCountry" Src="~/Controls/ddCountry.ascx" %>
<asp:Panel ID="panelAddress" runat="server" CssClass="fieldAddress">
    <zalnoRo:TextBoxPlus ID="txtAddress1" runat="server" Columns="40" />
    <asp:RequiredFieldValidator ID="rfvAddress1" runat="server" ControlToValidate="txtAddress1" Display="Dynamic" />
    <zalnoRo:TextBoxPlus ID="txtAddress2" runat="server" Columns="40" />
    <zalnoRo:TextBoxPlus ID="txtCity" runat="server" Columns="20" />
    <asp:RequiredFieldValidator ID="rfvCity" runat="server" ControlToValidate="txtCity" Display="Dynamic" />
    <zalnoRo:TextBoxPlus ID="txtState" runat="server" Columns="20" />
    <asp:RequiredFieldValidator ID="rfvState" runat="server" ControlToValidate="txtState" Display="Dynamic" />
    <zalnoRo:TextBoxPlus ID="txtZip" runat="server" Columns="10" />
    <asp:RequiredFieldValidator ID="rfvZip" runat="server" ControlToValidate="txtZip" Display="Dynamic" />
    <uc:ddCountry ID="ddCountry1" runat="server" />
</asp:Panel>
