<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_previewImage" %>
<asp:Image ID="imgPreview" runat="server" Visible="false" CssClass="previewImage" />
