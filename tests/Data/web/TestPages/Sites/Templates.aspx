<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="ddSiteTemplate" Src="~/Controls/Site/ddSiteTemplate.ascx" %>
<%-- Test page: the template chooser as the site settings and the creation wizard declare it. --%>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc:ddSiteTemplate ID="ddSiteTemplate1" runat="server" />
<asp:Button ID="btnShow" runat="server" OnClick="btnShow_Click" />
<script runat="server">
protected void btnShow_Click(object sender, EventArgs e)
{
    Response.Write("[selected " + ddSiteTemplate1.SelectedValue + "]");
}
</script>
</form></body></html>
