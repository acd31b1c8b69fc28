<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.Widgets_RSSReader" %>
<%@ Register TagPrefix="uc" TagName="rssBox" Src="~/UserControls/rssBox.ascx" %>
<uc:rssBox ID="rss1" runat="server" />
<asp:Literal ID="litNoFeed" runat="server" Text="Give the address of an RSS feed in this widget's settings." />
