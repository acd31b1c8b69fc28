<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="listSitesSelective" Src="~/Root/Admin/Controls/listSitesSelective.ascx" %>
<%-- Test page: the site chooser as ContactUsers holds it (switched off with ?off=1); Pick writes the chosen sites. --%>
<script runat="server">
protected override void OnPreRender(EventArgs e) { base.OnPreRender(e); Sites1.Enabled = Request.QueryString["off"] != "1"; }
protected void btnPick_Click(object sender, EventArgs e) { foreach (var site in Sites1.GetDataList()) Response.Write("[picked " + site.SiteName + "]"); }
</script>
<html><body><form id="form1" runat="server"><uc:listSitesSelective ID="Sites1" runat="server" />
<asp:Button ID="btnPick" runat="server" Text="Pick" OnClick="btnPick_Click" /></form></body></html>
