<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_createNewUserSmall" %>
<table class="createNewUserSmall">
    <tr>
        <td><%= MediaLibrarianCore.TH.Translate(this, "Text_Email") %></td>
        <td>
            <zalnoRo:TextBoxPlus ID="txtEmail" runat="server" MaxLength="100" />
            <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" Display="Dynamic" Text="*" />
        </td>
    </tr>
    <tr>
        <td><%= MediaLibrarianCore.TH.Translate(this, "Text_Password") %></td>
        <td>
            <zalnoRo:TextBoxPlus ID="txtPassword" runat="server" TextMode="Password" MaxLength="50" />
            <asp:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="txtPassword" Display="Dynamic" Text="*" />
        </td>
    </tr>
</table>
