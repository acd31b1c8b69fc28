<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_txtSiteName" %>
<zalnoRo:TextBoxPlus ID="txtSiteName" runat="server" MaxLength="30" CssClass="siteName" />
<asp:RequiredFieldValidator ID="rfvSiteName" runat="server" ControlToValidate="txtSiteName" Display="Dynamic"
    ErrorMessage="Please choose the address of your site." />
<asp:RegularExpressionValidator ID="revSiteName" runat="server" ControlToValidate="txtSiteName" Display="Dynamic"
    ValidationExpression="^[A-Za-z0-9][A-Za-z0-9_\-]{2,29}$" ErrorMessage="Use 3 to 30 letters, digits, '_' or '-', beginning with a letter or a digit." />
<asp:CustomValidator ID="cvSiteName" runat="server" ControlToValidate="txtSiteName" Display="Dynamic" OnServerValidate="cvSiteName_ServerValidate" />
