<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Announcement_editAnnouncement" %>
<asp:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" Rows="3" Columns="60" MaxLength="500" />
