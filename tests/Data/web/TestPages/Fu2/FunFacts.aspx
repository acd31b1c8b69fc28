<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="manageFunFacts" Src="~/Controls/manageFunFacts.ascx" %>
<%-- Test page: the fun facts list of the site ?sn=, read-only with ?ro=1, edited by the member ?as=. --%>
<script runat="server">
protected void Page_PreInit(object sender, EventArgs e)
{
    if (Request.QueryString["as"] != null)
        Context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(Request.QueryString["as"]), new string[0]);
    ManageFunFacts1.ReadOnly = Request.QueryString["ro"] == "1";
}
</script>
<html><body><form id="form1" runat="server"><uc:manageFunFacts ID="ManageFunFacts1" runat="server" /></form></body></html>
