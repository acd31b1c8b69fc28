<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Media_singleThumb" %>
<asp:HyperLink ID="hlThumb" runat="server" CssClass="singleThumb"><asp:Image ID="imgThumb" runat="server" AlternateText="" /></asp:HyperLink>
