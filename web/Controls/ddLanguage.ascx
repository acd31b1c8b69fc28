<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_ddCulture" %>
<asp:DropDownList ID="ddLanguage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddLanguage_SelectedIndexChanged">
    <asp:ListItem Value="auto" Text="Browser's language" />
    <asp:ListItem Value="en" Text="English" />
</asp:DropDownList>
