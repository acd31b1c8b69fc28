<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="editMetaTags" Src="~/Controls/editMetaTags.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Controls/Menu.ascx" %>
<%-- Test page: the meta-tag editor and the admin menu as Admin/SEO.aspx holds them, for the site of
     ?sn=: it binds the site's meta tags and saves what the editor gives back. --%>
<html><body><form id="form1" runat="server">
<uc:Menu ID="Menu1" runat="server" />
<uc:editMetaTags ID="EditMetaTags1" runat="server" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
</form>
<script runat="server">
MediaLibrarianCore.Site _site = new MediaLibrarianCore.Helpers.SiteHelper().SiteObject;
protected void Page_Load(object sender, EventArgs e)
{
    if (IsPostBack) return;
    EditMetaTags1.DataSource = _site.SeoMetaTags;
    EditMetaTags1.DataBind();
}
protected void btnSave_Click(object sender, EventArgs e)
{
    if (!IsValid) { Response.Write("[invalid]"); return; }
    _site.SeoMetaTags = EditMetaTags1.GetMetaTagsHtml();
    MediaLibrarianCore.SiteManager.Instance.Save(_site);
    Response.Write("[saved]");
}
</script></body></html>
