<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_txtSiteName" %>
<zalnoRo:TextBoxPlus ID="txtSiteName" runat="server" MaxLength="50" CssClass="siteName" />
<asp:RequiredFieldValidator ID="rfvSiteName" runat="server" ControlToValidate="txtSiteName" Display="Dynamic" Text="*" />
<asp:RegularExpressionValidator ID="revSiteName" runat="server" ControlToValidate="txtSiteName" Display="Dynamic" ValidationExpression="[A-Za-z0-9][A-Za-z0-9_\-]{2,49}" Text="*" />
<asp:CustomValidator ID="cvSiteName" runat="server" ControlToValidate="txtSiteName" Display="Dynamic" OnServerValidate="cvSiteName_ServerValidate" />
