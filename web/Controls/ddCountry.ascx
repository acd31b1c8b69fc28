<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_ddCountry" %>
<asp:DropDownList ID="ddCountry" runat="server" DataTextField="Value" DataValueField="Key" OnDataBinding="ddCountry_DataBinding" AppendDataBoundItems="true">
    <asp:ListItem Text="" Value="" />
</asp:DropDownList>
<asp:RequiredFieldValidator ID="rfvCountry" runat="server" ControlToValidate="ddCountry" Text="*" Display="Dynamic" Visible="false" />
