<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.EditSiteNode" %>
<tr>
    <td><asp:Literal ID="litTitle" runat="server" /></td>
    <td><zalnoRo:TextBoxPlus ID="txtTitle" runat="server" MaxLength="50" /></td>
</tr>
