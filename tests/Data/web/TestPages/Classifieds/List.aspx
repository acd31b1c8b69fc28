<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="listClassifieds" Src="~/Controls/Classifieds/listClassifieds.ascx" %>
<%@ Register TagPrefix="uc" TagName="Classifieds" Src="~/Widgets/Classifieds.ascx" %>
<%-- Test page: the list of all ads with its search, as Classified.aspx holds it, and the classifieds
     widget of the site (?sn=) showing ?number= ads. --%>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<div id="widget"><uc:Classifieds ID="widget1" runat="server" Number='<%# int.Parse(Request.QueryString["number"] ?? "0") %>' /></div>
<uc:listClassifieds ID="listClassifieds1" runat="server" />
</form></body></html>
<script runat="server">
protected void Page_Load(object sender, EventArgs e) { widget1.DataBind(); }
</script>
