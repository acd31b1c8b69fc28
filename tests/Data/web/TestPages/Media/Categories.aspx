<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="ddMediaCategories" Src="~/Controls/ddMediaCategories.ascx" %>
<%-- Lists the site's categories in the drop-down, selects the one named "select" and shows the category it gives. --%>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    ddMediaCategories1.DropDownListControl.DataBind();
    ddMediaCategories1.DropDownListControl.Items.FindByText(Request.QueryString["select"]).Selected = true;
    Response.Write("[selected " + ddMediaCategories1.SelectedValue.Name + "]");
}
</script>
<form id="form1" runat="server"><uc:ddMediaCategories ID="ddMediaCategories1" runat="server" /></form>
