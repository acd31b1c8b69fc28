<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.Controls_txtEmail" %>
<asp:TextBox ID="txtEmail" runat="server" MaxLength="256" />
<asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" Text="*" Display="Dynamic" />
<asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail" Text="Not a valid e-mail address" Display="Dynamic" OnInit="revEmail_Init" />
