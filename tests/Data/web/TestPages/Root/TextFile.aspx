<%@ Page Language="C#" %>
<%-- Test page: the setup's text file step on the file of the query. --%>
<%@ Register TagPrefix="uc" TagName="editTextFile" Src="~/Root/Setup/Controls/editTextFile.ascx" %>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    editTextFile1.DataSourceFilePath = Request.QueryString["file"];
    if (!IsPostBack) editTextFile1.DataBind();
}
protected void btnSave_Click(object sender, EventArgs e)
{
    try { editTextFile1.SaveFile(); Response.Write("[saved]"); }
    catch (Exception ex) { Response.Write("[" + ex.GetType().Name + "]"); }
}
</script>
<form id="form1" runat="server">
    <uc:editTextFile ID="editTextFile1" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
</form>
