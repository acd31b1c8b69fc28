<%@ Page Language="C#" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="editRootData" Src="~/Root/Setup/Controls/editRootData.ascx" %>
<%-- Test page: the root pages' content editor on the files of "page", as RootPages.aspx binds it. --%>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    if (!IsPostBack)
    {
        editRootData1.PageNameDataSource = Request.QueryString["page"];
        editRootData1.DataBind();
    }
}
</script>
<html><body><form id="form1" runat="server"><uc:editRootData ID="editRootData1" runat="server" /></form></body></html>
