<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="ddForms" Src="~/Controls/Form/ddForms.ascx" %>
<%-- Test page: the drop-down of the forms to start from, as the form editor holds it. --%>
<html><body><form id="form1" runat="server"><uc:ddForms ID="ddForms1" runat="server" OnSelectedIndexChanged="ddForms1_SelectedIndexChanged" /></form>
<script runat="server">
protected void ddForms1_SelectedIndexChanged(object sender, EventArgs e)
{
    var form = ddForms1.SelectedValue;
    Response.Write(form == null ? "[none]" : "[" + form.Name + "|" + form.FormFieldList.Count + " fields]");
}
</script></body></html>
