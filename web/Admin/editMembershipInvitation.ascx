<%@ Control Language="C#" AutoEventWireup="true" Inherits="Admin_editMembershipInvitation" %>
<table class="editMembershipInvitation">
    <tr><td>Name:</td><td><zalnoRo:TextBoxPlus ID="txtName" runat="server" MaxLength="100" />
        <asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" Display="Dynamic" Text="*" /></td></tr>
    <tr><td>From:</td><td><zalnoRo:TextBoxPlus ID="txtFrom" runat="server" MaxLength="256" />
        <asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtFrom" Display="Dynamic" Text="*" OnInit="revEmail_OnInit" /></td></tr>
    <tr><td>Cc:</td><td><zalnoRo:TextBoxPlus ID="txtCC" runat="server" MaxLength="256" /></td></tr>
    <tr><td>Bcc:</td><td><zalnoRo:TextBoxPlus ID="txtBCC" runat="server" MaxLength="256" /></td></tr>
    <tr><td>Subject:</td><td><zalnoRo:TextBoxPlus ID="txtSubject" runat="server" Columns="60" /></td></tr>
    <tr><td>Body:</td><td><zalnoRo:TextBoxPlus ID="txtBody" runat="server" TextMode="MultiLine" Rows="12" Columns="60" /></td></tr>
</table>
