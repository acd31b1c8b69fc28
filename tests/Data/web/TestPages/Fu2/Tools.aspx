<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="Tools" Src="~/_template/Tools.ascx" %>
<%-- Test page: the site template's tools for the member ?as= (an administrator with ?admin=1), bound as a master page binds it. --%>
<script runat="server">
protected void Page_PreInit(object sender, EventArgs e)
{
    if (Request.QueryString["as"] != null)
        Context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(Request.QueryString["as"]), Request.QueryString["admin"] == "1" ? new[] { "Administrators" } : new string[0]);
}
protected void Page_Load(object sender, EventArgs e) { if (!IsPostBack) Tools1.DataBind(); }
</script>
<html><body><form id="form1" runat="server"><uc:Tools ID="Tools1" runat="server" /></form></body></html>
