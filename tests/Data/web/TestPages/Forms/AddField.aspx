<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="selectFormField" Src="~/Controls/Form/selectFormField.ascx" %>
<%@ Register TagPrefix="uc" TagName="viewFormField" Src="~/Controls/Form/viewFormField.ascx" %>
<%-- Test page: adding a field as the form editor does it: the chosen field is written out and shown
     as the editor's preview (disabled, with sample values). --%>
<html><body><form id="form1" runat="server">
<uc:selectFormField ID="Select1" runat="server" OnFormFieldSelectedEvent="Select1_FormFieldSelected" />
<uc:viewFormField ID="Preview1" runat="server" />
</form>
<script runat="server">
protected void Select1_FormFieldSelected(object sender, DataObjectArgs<MediaLibrarianCore.FormField> e)
{
    var field = e.DataObject;
    Response.Write(string.Format("[{0}|{1}|{2}|{3}|{4}]", field.Type, field.Name, field.Hint, field.DefaultValues, field.FormFieldID != Guid.Empty));
    Preview1.Disabled = true;
    Preview1.BindWithSampleValues = true;
    Preview1.DataSource = field;
    Preview1.DataBind();
}
</script></body></html>
