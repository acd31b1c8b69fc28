<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" RuntimeMasterPageFile="Main.master" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="HomePageTextMain" Src="~/Widgets/HomePageTextMain.ascx" %>
<%@ Register TagPrefix="uc" TagName="LatestMedia" Src="~/WebParts/LatestMedia.ascx" %>
<%@ Register TagPrefix="uc" TagName="MostViewedMedia" Src="~/WebParts/MostViewedMedia.ascx" %>
<%@ Register TagPrefix="uc" TagName="TopRatedMedia" Src="~/WebParts/TopRatedMedia.ascx" %>
<%@ Register TagPrefix="uc" TagName="RecentComments" Src="~/WebParts/RecentComments.ascx" %>
<%@ Register TagPrefix="uc" TagName="LatestBlogPosts" Src="~/Widgets/LatestBlogPosts.ascx" %>
<%@ Register TagPrefix="uc" TagName="Announcements" Src="~/Widgets/Announcements.ascx" %>
<%@ Register TagPrefix="uc" TagName="Classifieds" Src="~/Widgets/Classifieds.ascx" %>
<%@ Register TagPrefix="uc" TagName="Calendar" Src="~/Widgets/Calendar.ascx" %>
<%@ Register TagPrefix="uc" TagName="RSSReader" Src="~/Widgets/RSSReader.ascx" %>
<%@ Register TagPrefix="uc" TagName="Users" Src="~/Widgets/Users.ascx" %>
<%@ Register TagPrefix="uc" TagName="helpSingleTopic" Src="~/Controls/helpSingleTopic.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <preview:WebPartManager ID="WebPartManager1" runat="server" OnDisplayModeChanged="WebPartManager1_DisplayModeChanged"
        OnSelectedWebPartChanged="WebPartManager1_SelectedWebPartChanged" OnAuthorizeWebPart="WebPartManager1_AuthorizeWebPart" />
    <asp:Panel ID="panelPageAdmin" runat="server" CssClass="pageAdmin">
        <ul>
            <li id="liCustomize" runat="server"><asp:LinkButton ID="btnCustomize" runat="server" Text="Customize" OnClick="btnCustomize_Click" /></li>
            <li id="liAddWidgets" runat="server"><asp:LinkButton ID="btnAddWidgets" runat="server" Text="Add widgets" OnClick="btnAddWidgets_Click" /></li>
            <li id="liEndCustomization" runat="server"><asp:LinkButton ID="btnEndCustomizations" runat="server" Text="Done" OnClick="btnEndCustomizations_Click" /></li>
            <li id="liReset" runat="server"><asp:LinkButton ID="btnReset" runat="server" Text="Reset the layout" OnClick="btnReset_Click" /></li>
            <li><uc:helpSingleTopic ID="HelpSingleTopic1" runat="server" HelpTopicID="HomePage" /></li>
        </ul>
    </asp:Panel>
    <asp:Panel ID="panelCatalogZone" runat="server">
        <asp:CatalogZone ID="CatalogZone1" runat="server">
            <ZoneTemplate>
                <asp:DeclarativeCatalogPart ID="DeclarativeCatalogPart1" runat="server" Title="Widgets">
                    <WebPartsTemplate>
                        <uc:Announcements ID="Announcements1" runat="server" title="Announcements" AuthorizationFilter="AnnouncementsFilter" />
                        <uc:Classifieds ID="Classifieds1" runat="server" title="Classifieds" AuthorizationFilter="ClassifiedsFilter" />
                        <uc:Calendar ID="Calendar1" runat="server" title="Calendar" />
                        <uc:RSSReader ID="RSSReader1" runat="server" title="RSS reader" />
                        <uc:Users ID="Users1" runat="server" title="Members" />
                    </WebPartsTemplate>
                </asp:DeclarativeCatalogPart>
                <asp:PageCatalogPart ID="PageCatalogPart1" runat="server" Title="Closed widgets" />
            </ZoneTemplate>
        </asp:CatalogZone>
    </asp:Panel>
    <preview:WebPartZone ID="CenterZone" runat="server">
        <ZoneTemplate>
            <uc:HomePageTextMain ID="HomePageTextMain1" runat="server" title="Welcome" />
            <uc:LatestMedia ID="LatestMedia1" runat="server" title="Latest" />
            <uc:MostViewedMedia ID="MostViewedMedia1" runat="server" title="Most viewed" />
            <uc:TopRatedMedia ID="TopRatedMedia1" runat="server" title="Top rated" />
            <uc:LatestBlogPosts ID="LatestBlogPosts1" runat="server" title="Blog" />
            <uc:RecentComments ID="RecentComments1" runat="server" title="Recent comments" />
        </ZoneTemplate>
    </preview:WebPartZone>
    <asp:Panel ID="panelEditorZone" runat="server">
        <zalnoRo:EditorZone ID="EditorZone1" runat="server">
            <ZoneTemplate>
                <zalnoRo:PropertyGridEditorPart ID="PropertyGridEditorPart1" runat="server" />
            </ZoneTemplate>
        </zalnoRo:EditorZone>
    </asp:Panel>
</asp:Content>
<asp:Content ID="contentSide" ContentPlaceHolderID="cphSideNavigation" runat="server">
    <asp:Literal ID="litHomePageTextSide" runat="server" />
</asp:Content>
