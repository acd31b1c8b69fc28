<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="rss" Src="~/Widgets/RSSReader.ascx" %>
<%-- Test page: the RSS reader widget with the feed address from ?feed= and two items. --%>
<html><body><form id="form1" runat="server"><uc:rss ID="Rss1" runat="server" /></form>
<script runat="server">
protected void Page_Load(object sender, EventArgs e) { Rss1.FeedURL = Request.QueryString["feed"]; Rss1.HowMany = 2; }
</script></body></html>
