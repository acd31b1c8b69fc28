<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="TabStrip" Src="~/Controls/TabStrip.ascx" %>
<%-- Test page: the root portal's tab strip; the test runs it for the site map's "Join Us" page. --%>
<html><body><form id="form1" runat="server">
<uc:TabStrip ID="TabStrip1" runat="server" />
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    TabStrip1.DataBind();
}
</script>
</form></body></html>
