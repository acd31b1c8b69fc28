<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_passwordRootAdmin" %>
<table class="passwordRootAdmin">
    <tr>
        <td><%= MediaLibrarianCore.TH.Translate(this, "Text_Password") %></td>
        <td>
            <zalnoRo:TextBoxPlus ID="txtPassword" runat="server" TextMode="Password" MaxLength="50" />
            <asp:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="txtPassword" Display="Dynamic" Text="*" />
            <asp:RegularExpressionValidator ID="regvPassword" runat="server" ControlToValidate="txtPassword" Display="Dynamic" ValidationExpression=".{4,}" Text="*" />
        </td>
    </tr>
    <tr>
        <td><%= MediaLibrarianCore.TH.Translate(this, "Text_ConfirmPassword") %></td>
        <td>
            <zalnoRo:TextBoxPlus ID="txtConfirmPassword" runat="server" TextMode="Password" MaxLength="50" />
            <asp:RequiredFieldValidator ID="rfvConfirmPassword" runat="server" ControlToValidate="txtConfirmPassword" Display="Dynamic" Text="*" />
            <asp:CompareValidator ID="cvConfirmPassword" runat="server" ControlToValidate="txtConfirmPassword" ControlToCompare="txtPassword" Display="Dynamic" Text="*" />
        </td>
    </tr>
</table>
