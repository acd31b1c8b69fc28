<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.Controls_txtEmail" %>
<asp:TextBox ID="txtEmail" runat="server" Columns="30" MaxLength="256" />
<asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" Display="Dynamic" ErrorMessage="*" />
<asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail" Display="Dynamic" ErrorMessage="*" OnInit="revEmail_Init" />
