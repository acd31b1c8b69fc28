<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_txtHtmlFullPage" %>
<tinymce:TextArea ID="txtArea" runat="server" Width="100%" Height="300px" />
<asp:CustomValidator ID="cvBody" runat="server" Display="Dynamic" OnServerValidate="cvBody_ServerValidate" ErrorMessage="*" />
