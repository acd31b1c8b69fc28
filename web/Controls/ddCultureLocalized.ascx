<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_ddCultureLocalized" %>
<asp:DropDownList ID="ddLanguages" runat="server" OnSelectedIndexChanged="ddLanguages_SelectedIndexChanged">
    <asp:ListItem Value="" Text="" />
    <asp:ListItem Value="en-US" Text="English (United States)" />
    <asp:ListItem Value="en-GB" Text="English (United Kingdom)" />
    <asp:ListItem Value="de-DE" Text="Deutsch (Deutschland)" />
    <asp:ListItem Value="fr-FR" Text="Français (France)" />
    <asp:ListItem Value="es-ES" Text="Español (España)" />
    <asp:ListItem Value="it-IT" Text="Italiano (Italia)" />
    <asp:ListItem Value="ro-RO" Text="Română (România)" />
</asp:DropDownList>
