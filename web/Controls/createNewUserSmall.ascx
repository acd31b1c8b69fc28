<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_createNewUserSmall" %>
<table class="createNewUser">
    <tr>
        <td><asp:Label ID="labUserName" runat="server" AssociatedControlID="txtUserName" Text="User name:" /></td>
        <td>
            <zalnoRo:TextBoxPlus ID="txtUserName" runat="server" MaxLength="50" />
            <asp:RequiredFieldValidator ID="rfvUserName" runat="server" ControlToValidate="txtUserName" Display="Dynamic" ErrorMessage="Please enter a user name." />
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="labEmail" runat="server" AssociatedControlID="txtEmail" Text="E-mail:" /></td>
        <td>
            <zalnoRo:TextBoxPlus ID="txtEmail" runat="server" MaxLength="100" />
            <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" Display="Dynamic" ErrorMessage="Please enter your e-mail address." />
            <asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail" Display="Dynamic"
                ValidationExpression="^[^@\s]+@[^@\s]+\.[^@\s]+$" ErrorMessage="Please enter a valid e-mail address." />
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="labPassword" runat="server" AssociatedControlID="txtPassword" Text="Password:" /></td>
        <td>
            <zalnoRo:TextBoxPlus ID="txtPassword" runat="server" TextMode="Password" MaxLength="50" />
            <span class="hint">Leave it empty to get a password by e-mail.</span>
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="labPasswordConfirm" runat="server" AssociatedControlID="txtPasswordConfirm" Text="Password again:" /></td>
        <td>
            <zalnoRo:TextBoxPlus ID="txtPasswordConfirm" runat="server" TextMode="Password" MaxLength="50" />
            <asp:CompareValidator ID="cvPassword" runat="server" ControlToValidate="txtPasswordConfirm" ControlToCompare="txtPassword" Display="Dynamic" ErrorMessage="The passwords differ." />
        </td>
    </tr>
</table>
<asp:Label ID="labError" runat="server" CssClass="error" EnableViewState="false" />
