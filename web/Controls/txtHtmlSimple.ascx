<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_txtHtmlSimple" %>
<tinymce:TextArea ID="txtArea" runat="server" Height="120px" />
<asp:CustomValidator ID="cvBody" runat="server" Display="Dynamic" OnServerValidate="cvBody_ServerValidate" ErrorMessage="*" />
