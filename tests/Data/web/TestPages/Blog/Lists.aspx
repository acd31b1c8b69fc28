<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="listBlogPosts" Src="~/Controls/Blog/listBlogPosts.ascx" %>
<%@ Register TagPrefix="uc" TagName="tagCloud" Src="~/Controls/tagCloud.ascx" %>
<%@ Register TagPrefix="uc" TagName="monthList" Src="~/Controls/monthList.ascx" %>
<%@ Register TagPrefix="uc" TagName="listLatestBlogPosts" Src="~/Controls/Blog/listLatestBlogPosts.ascx" %>
<%@ Register TagPrefix="uc" TagName="LatestBlogPosts" Src="~/Widgets/LatestBlogPosts.ascx" %>
<%@ Register TagPrefix="uc" TagName="RecentComments" Src="~/WebParts/RecentComments.ascx" %>
<%-- Test page: the blog's lists bound as the blog page binds them (site from ?sn=, filters from
     ?tag=, ?month=, ?year=), and the blog's home page widgets. --%>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    string site = MediaLibrarianCore.Helpers.SiteHelper.GetCurrentSiteName();
    int month, year;
    int.TryParse(Request.QueryString["month"], out month);
    int.TryParse(Request.QueryString["year"], out year);
    int? limit = MediaLibrarianCore.SiteManager.Instance.Retrieve(site).Blog_PostsPerPage;
    var posts = month > 0 && year > 0
        ? MediaLibrarianCore.BlogPostManager.Instance.RetrievePostedForSite(site, month, year, limit)
        : MediaLibrarianCore.BlogPostManager.Instance.RetrievePostedForSite(site, Request.QueryString["tag"], limit);
    listBlogPosts1.DataSource = posts;
    listBlogPosts1.DataBind();
    TagCloud1.DataSource = MediaLibrarianCore.TagManager.Instance.GetUsageForBlog(site);
    TagCloud1.DataBind();
    MonthList1.DataSource = MediaLibrarianCore.BlogPostManager.Instance.GetStats(site);
    MonthList1.DataBind();
    ListLatestBlogPosts1.DataSource = MediaLibrarianCore.BlogPostManager.Instance.RetrieveLatest(site, 5, posts);
    ListLatestBlogPosts1.DataBind();
}
</script>
<html><body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc:listBlogPosts ID="listBlogPosts1" runat="server" />
<uc:tagCloud ID="TagCloud1" runat="server" />
<uc:monthList ID="MonthList1" runat="server" />
<uc:listLatestBlogPosts ID="ListLatestBlogPosts1" runat="server" />
<uc:LatestBlogPosts ID="LatestBlogPosts1" runat="server" />
<uc:RecentComments ID="RecentComments1" runat="server" Number="3" />
</form></body></html>
