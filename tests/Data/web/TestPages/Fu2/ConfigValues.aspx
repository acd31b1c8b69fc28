<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="listConfigValues" Src="~/Root/Admin/Controls/listConfigValues.ascx" %>
<%@ Register TagPrefix="uc" TagName="valueControl" Src="~/Root/Admin/Controls/ConfigEditorValueControl.ascx" %>
<%-- Test page: the settings whose keys contain ?filter=, and one value editor for ?key= and ?value=; Save writes what they hold. --%>
<script runat="server">
protected void Page_PreInit(object sender, EventArgs e)
{
    List1.KeyNameFilter = Request.QueryString["filter"];
    List1.ValidateRequired = true;
}
protected void Page_Load(object sender, EventArgs e)
{
    if (IsPostBack || Request.QueryString["key"] == null) return;
    Value1.Key = Request.QueryString["key"];
    Value1.Value = Request.QueryString["value"];
    Value1.DataBind();
}
protected void btnSave_Click(object sender, EventArgs e)
{
    Response.Write("[valid " + IsValid + "]");
    foreach (var setting in List1.GetData()) Response.Write("[" + setting.Key + "=" + setting.Value + "]");
    Response.Write("[value " + Value1.GetValue() + "]");
}
protected override void OnPreRender(EventArgs e)
{
    base.OnPreRender(e);
    foreach (Control editor in Value1.FindControl("PlaceHolder1").Controls) Response.Write("[editor " + editor.GetType().BaseType.Name + "]");
}
</script>
<html><body><form id="form1" runat="server"><asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc:listConfigValues ID="List1" runat="server" />
<uc:valueControl ID="Value1" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
</form></body></html>
