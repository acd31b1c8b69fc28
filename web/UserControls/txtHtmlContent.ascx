<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.txtHtmlContent" %>
<%@ Register TagPrefix="uc" TagName="PayPalButton" Src="~/Controls/Payments/PayPalButton.ascx" %>
<uc:PayPalButton ID="PayPalButton1" runat="server" OnInsert="PayPalButton1_Insert" />
<tinymce:TextArea ID="txtArea" runat="server" Height="300px" />
<asp:CustomValidator ID="cvBody" runat="server" Display="Dynamic" OnServerValidate="cvBody_ServerValidate" ErrorMessage="*" />
