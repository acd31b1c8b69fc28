<%@ Page Language="C#" AutoEventWireup="true" Inherits="Blog" RuntimeMasterPageFile="Main.master" %>
<%@ Register TagPrefix="uc" TagName="StyledPanel" Src="~/Controls/StyledPanel.ascx" %>
<%@ Register TagPrefix="uc" TagName="listBlogPosts" Src="~/Controls/Blog/listBlogPosts.ascx" %>
<%@ Register TagPrefix="uc" TagName="viewBlogPost" Src="~/Controls/Blog/viewBlogPost.ascx" %>
<%@ Register TagPrefix="uc" TagName="tagCloud" Src="~/Controls/tagCloud.ascx" %>
<%@ Register TagPrefix="uc" TagName="monthList" Src="~/Controls/monthList.ascx" %>
<%@ Register TagPrefix="uc" TagName="listLatestBlogPosts" Src="~/Controls/Blog/listLatestBlogPosts.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <h1><%= ComponentName %></h1>
    <rss:RssHyperLink ID="btnSubscribe" runat="server" Text="Subscribe (RSS)" CssClass="rss" />
    <uc:viewBlogPost ID="viewBlogPost1" runat="server" />
    <uc:listBlogPosts ID="listBlogPosts1" runat="server" />
</asp:Content>
<asp:Content ID="contentSide" ContentPlaceHolderID="cphSideNavigation" runat="server">
    <uc:StyledPanel ID="boxTags" runat="server">
        <Header>Tags</Header>
        <Content><uc:tagCloud ID="TagCloud1" runat="server" /></Content>
    </uc:StyledPanel>
    <uc:StyledPanel ID="boxMonthList" runat="server">
        <Header>Archive</Header>
        <Content><uc:monthList ID="MonthList1" runat="server" /></Content>
    </uc:StyledPanel>
    <uc:StyledPanel ID="boxLatest" runat="server">
        <Header>Latest posts</Header>
        <Content><uc:listLatestBlogPosts ID="ListLatestBlogPosts1" runat="server" /></Content>
    </uc:StyledPanel>
</asp:Content>
