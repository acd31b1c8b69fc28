<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Membership_profilePicture" %>
<asp:Image ID="imgProfilePicture" runat="server" AlternateText="" />
<asp:HyperLink ID="hlProfilePicture" runat="server" Target="_blank" />
