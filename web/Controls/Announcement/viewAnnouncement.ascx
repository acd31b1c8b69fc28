<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Announcement_viewAnnouncement" %>
<%@ Register TagPrefix="uc" TagName="imgSiteThumbnail" Src="~/Controls/imgSiteThumbnail.ascx" %>
<div class="announcement">
    <div style="float: left"><uc:imgSiteThumbnail ID="imgSiteThumbnail" runat="server" /></div>
    <div id="divTxt" runat="server">
        <asp:HyperLink ID="hlWho" runat="server" />
        <span class="announcementText"><asp:Literal ID="litDescription" runat="server" /></span>
        <span class="when"><asp:Literal ID="litWhen" runat="server" /></span>
    </div>
</div>
