<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_ddForms" %>
<asp:DropDownList ID="DropDown1" runat="server" AppendDataBoundItems="true" AutoPostBack="true" CausesValidation="false"
    DataTextField="Name" DataValueField="FileName" OnSelectedIndexChanged="DropDown1_SelectedIndexChanged">
    <asp:ListItem Value="" Text="" />
</asp:DropDownList>
