<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="editXml" Src="~/Root/Setup/Controls/editXml.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddClassifiedCategories" Src="~/Root/Setup/Controls/ddClassifiedCategories.ascx" %>
<%@ Register TagPrefix="uc" TagName="editCustomFields" Src="~/Root/Setup/Controls/editCustomFields.ascx" %>
<%-- Test page: the classifieds steps of the root setup (categories tree, predefined trees, custom
     fields); Save writes what the setup would save, as [categories] and [fields]. --%>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc:ddClassifiedCategories ID="ddClassifiedCategories1" runat="server" OnSelectedIndexChanged="ddClassifiedCategories1_SelectedIndexChanged" />
<uc:editXml ID="editXmlClassifieds" runat="server" />
<uc:editCustomFields ID="editClassifiedsCustomFields1" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
</form></body></html>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    editXmlClassifieds.DataSourceXsltFilePath = SetupHelper.ClassifiedCategoriesXsltFilePath;
    if (IsPostBack) return;
    editXmlClassifieds.DataSourceXmlFilePath = ClassifiedsRuntimeManager.Instance.CategoryManager.XmlFilePath;
    editXmlClassifieds.DataBind();
    editClassifiedsCustomFields1.DataSource = ClassifiedsRuntimeManager.Instance.CustomFieldManager.RetrieveAll();
    editClassifiedsCustomFields1.DataBind();
}
protected void ddClassifiedCategories1_SelectedIndexChanged(object sender, EventArgs e)
{
    editXmlClassifieds.DataSourceXmlFilePath = ddClassifiedCategories1.SelectedValue;
    editXmlClassifieds.DataBind();
}
protected void btnSave_Click(object sender, EventArgs e)
{
    if (!IsValid) return;
    Response.Write("[categories]" + HttpUtility.HtmlEncode(editXmlClassifieds.GetXml()) + "[/categories][fields]" + HttpUtility.HtmlEncode(editClassifiedsCustomFields1.GetXml()) + "[/fields]");
}
</script>
