<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Default" MasterPageFile="~/_template/Root/Default/1Column.master" RuntimeMasterPageFile="1Column.master" %>
<%@ Register TagPrefix="uc" TagName="txtSiteName" Src="~/Controls/txtSiteName.ascx" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="singleThumb" Src="~/Controls/Media/singleThumb.ascx" %>
<%@ Register TagPrefix="uc" TagName="listAnnouncements" Src="~/Controls/Announcement/listAnnouncements.ascx" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div class="homeTop"><asp:PlaceHolder ID="phTop" runat="server" /></div>
    <div class="columns">
        <div class="sideColumn">
            <asp:PlaceHolder ID="phLeft" runat="server" />
            <asp:Login ID="rootLogin1" runat="server" CssClass="rootLogin" />
        </div>
        <div class="mainColumn">
            <div class="reserveSite">
                <uc:txtSiteName ID="txtSiteName1" runat="server" ValidationGroup="reserveSite" />
                <asp:Button ID="btnReserverSite" runat="server" ValidationGroup="reserveSite" OnClick="btnReserverSite_Click" />
            </div>
            <asp:PlaceHolder ID="phTryDemo" runat="server">
                <div class="tryDemo">
                    <asp:Button ID="btnTryLiveDemo" runat="server" CausesValidation="false" OnClick="btnTryLiveDemo_Click" />
                    <uc:InlineMessage ID="InlineMessageDemoSite" runat="server" />
                </div>
            </asp:PlaceHolder>
            <asp:PlaceHolder ID="phTopMedia" runat="server">
                <div class="topMedia">
                    <div><asp:Literal ID="litTopRated" runat="server" /></div>
                    <uc:singleThumb ID="thumbTopRated" runat="server" />
                    <div><asp:Literal ID="litMostViewed" runat="server" /></div>
                    <uc:singleThumb ID="thumbMostViewed" runat="server" />
                </div>
            </asp:PlaceHolder>
            <asp:Panel ID="panelAnnouncements" runat="server" CssClass="homeAnnouncements">
                <uc:listAnnouncements ID="listAnnouncements1" runat="server" />
            </asp:Panel>
        </div>
        <div class="rightColumn"><asp:PlaceHolder ID="phRight" runat="server" /></div>
    </div>
    <div class="homeBottom"><asp:PlaceHolder ID="phBottom" runat="server" /></div>
</asp:Content>
