<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_selectFormField" %>
<asp:DataList ID="DataList1" runat="server" RepeatColumns="2" RepeatLayout="Flow">
    <ItemTemplate>
        <asp:LinkButton ID="btnFormField" runat="server" CausesValidation="false" Text='<%# Eval("Key") %>' CommandArgument='<%# Eval("Value") %>' OnClick="btnFormField_Click" />
    </ItemTemplate>
</asp:DataList>
