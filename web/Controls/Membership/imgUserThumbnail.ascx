<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Membership_imgUserThumbnail" %>
<span class="uthumb-in"><asp:HyperLink ID="hlU" runat="server"><asp:Image ID="imgU" runat="server" AlternateText="" /></asp:HyperLink></span>
