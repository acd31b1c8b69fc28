<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="Users" Src="~/Widgets/Users.ascx" %>
<%-- Test page: the members widget, showing "number" members when given. --%>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    if (Request.QueryString["number"] != null)
        Users1.Number = int.Parse(Request.QueryString["number"]);
}
</script>
<html><body><form id="form1" runat="server"><uc:Users ID="Users1" runat="server" /></form></body></html>
