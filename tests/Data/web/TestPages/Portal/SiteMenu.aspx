<%@ Page Language="C#" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="~/UserControls/TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="~/_template/Footer.ascx" %>
<%@ Register TagPrefix="wp" Namespace="System.Web.UI.WebControls.WebParts" Assembly="Stubs" %>
<%-- Test page: a site skin's menu and footer; ?edit=1 opens the menu in the edit display mode, btnDone leaves it. --%>
<script runat="server">
protected void Page_PreInit(object sender, EventArgs e)
{
    // the site's administrator, who may change the page's personalization, edits the menu
    if (Request.QueryString["edit"] == "1" || IsPostBack)
        Context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity("admin"), new[] { "Administrators" });
}
protected void Page_Load(object sender, EventArgs e)
{
    if (!IsPostBack && Request.QueryString["edit"] == "1")
        WebPartManager1.DisplayMode = System.Web.UI.WebControls.WebParts.WebPartManager.EditDisplayMode;
}
protected void btnDone_Click(object sender, EventArgs e)
{
    WebPartManager1.DisplayMode = System.Web.UI.WebControls.WebParts.WebPartManager.BrowseDisplayMode;
}
</script>
<html><body><form id="form1" runat="server">
<wp:WebPartManager ID="WebPartManager1" runat="server" />
<uc:TopMenu ID="TopMenu1" runat="server" />
<asp:Button ID="btnDone" runat="server" Text="Done" OnClick="btnDone_Click" />
<uc:Footer ID="Footer1" runat="server" />
</form></body></html>
