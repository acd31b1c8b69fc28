<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_listFormFields" %>
<%@ Register TagPrefix="uc" TagName="viewFormField" Src="~/Controls/Form/viewFormField.ascx" %>
<asp:Repeater ID="rptFormFields" runat="server">
    <HeaderTemplate><ul class="formFields"></HeaderTemplate>
    <ItemTemplate>
        <li class="formField">
            <label class="formFieldName"><asp:Literal ID="litName" runat="server" Mode="Encode" Text='<%# Eval("Name") %>' Visible='<%# Eval("SupportsName") %>' /></label>
            <uc:viewFormField ID="ViewFormField1" runat="server" DataSource='<%# Container.DataItem %>' />
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
