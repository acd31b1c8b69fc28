<%@ Page Language="C#" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="txtArea" Src="~/Widgets/PropertyEditors/txtArea.ascx" %>
<%-- Test page: the text area property editor holding "Hello" at first; writes its value. --%>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    if (!IsPostBack)
        txtArea1.EditorValue = "Hello";
}
protected override void OnPreRenderComplete(EventArgs e)
{
    base.OnPreRenderComplete(e);
    Response.Write("[" + txtArea1.EditorValue + "]");
}
</script>
<html><body><form id="form1" runat="server"><uc:txtArea ID="txtArea1" runat="server" /></form></body></html>
