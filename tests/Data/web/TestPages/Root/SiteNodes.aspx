<%@ Page Language="C#" %>
<%-- Test page: the setup's tabs step, bound to the first-level nodes of the site map as the setup binds them. --%>
<%@ Register TagPrefix="uc" TagName="editRootSiteNodes" Src="~/Root/Setup/Controls/editRootSiteNodes.ascx" %>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    if (IsPostBack) return;
    var nodes = new System.Collections.Generic.List<SiteMapNode>();
    foreach (SiteMapNode node in SiteMap.Provider.GetChildNodes(SiteMap.RootNode))
        if (String.Compare(node["notVisible"], "true", true) != 0) nodes.Add(node);
    EditRootSiteNodes1.DataSource = nodes;
    EditRootSiteNodes1.DataBind();
}
protected void btnSave_Click(object sender, EventArgs e)
{
    EditRootSiteNodes1.Save();
    Response.Write("[saved]");
}
</script>
<form id="form1" runat="server">
    <uc:editRootSiteNodes ID="EditRootSiteNodes1" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
</form>
