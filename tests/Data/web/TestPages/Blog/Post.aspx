<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="viewBlogPost" Src="~/Controls/Blog/viewBlogPost.ascx" %>
<%-- Test page: one post with its comments as the blog page shows it (site from ?sn=, post from
     ?BlogPostID=); "as=name" makes the request that member's, "admin=1" a site administrator's. --%>
<script runat="server">
protected override void OnPreInit(EventArgs e)
{
    if (Request.QueryString["as"] != null)
        Context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(Request.QueryString["as"]),
            Request.QueryString["admin"] == "1" ? new[] { "Administrators" } : new string[0]);
    base.OnPreInit(e);
}
protected void Page_Load(object sender, EventArgs e)
{
    if (IsPostBack) return;
    viewBlogPost1.DataSource = MediaLibrarian.WebCode.StateHelper.GetCurrentBlogPost();
    viewBlogPost1.DataBind();
}
</script>
<html><body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc:viewBlogPost ID="viewBlogPost1" runat="server" />
</form></body></html>
