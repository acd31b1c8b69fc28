<%@ Page Language="C#" AutoEventWireup="true" Inherits="AnnouncementsPage" RuntimeMasterPageFile="Main.master" %>
<%@ Register TagPrefix="uc" TagName="editAnnouncement" Src="~/Controls/Announcement/editAnnouncement.ascx" %>
<%@ Register TagPrefix="uc" TagName="listAnnouncements" Src="~/Controls/Announcement/listAnnouncements.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <h1><%= ComponentName %></h1>
    <uc:editAnnouncement ID="editAnnouncement1" runat="server" />
    <asp:Button ID="btnUpdate" runat="server" Text="Post" OnClick="btnUpdate_Click" />
    <uc:listAnnouncements ID="listAnnouncements1" runat="server" />
</asp:Content>
