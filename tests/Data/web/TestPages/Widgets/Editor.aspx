<%@ Page Language="C#" %>
<%-- Test page: loads the property editor at "path" as the editor part does (with "parameter"
     when given), sets its value ("value" read as "kind": string, int, unit or null) and shows
     what it gives back. --%>
<script runat="server">
private zalnoRo.WebControls.WebParts.IWebEditor editor;
protected override void OnInit(EventArgs e)
{
    base.OnInit(e);
    Control control = LoadControl(Request.QueryString["path"]);
    editor = (zalnoRo.WebControls.WebParts.IWebEditor)control;
    if (Request.QueryString["parameter"] != null)
        editor.SetParameter(int.Parse(Request.QueryString["parameter"]));
    form1.Controls.Add(control);
}
protected void Page_Load(object sender, EventArgs e)
{
    string value = Request.QueryString["value"];
    switch (Request.QueryString["kind"])
    {
        case "int": editor.EditorValue = int.Parse(value); break;
        case "unit": editor.EditorValue = Unit.Parse(value); break;
        case "null": editor.EditorValue = null; break;
        default: editor.EditorValue = value; break;
    }
    object result = editor.EditorValue;
    Response.Write("[" + (result == null ? "null" : result.GetType().Name + ":" + Convert.ToString(result, System.Globalization.CultureInfo.InvariantCulture)) + "]");
}
</script>
<html><body><form id="form1" runat="server"></form></body></html>
