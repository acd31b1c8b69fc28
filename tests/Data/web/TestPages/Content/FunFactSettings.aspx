<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="settings" Src="~/Controls/FunFacts/settingsFunFacts.ascx" %>
<%-- Test page: the fun facts settings as the admin page holds them (site from ?sn=). --%>
<html><body><form id="form1" runat="server"><uc:settings ID="Settings1" runat="server" OnSettingsSaved="Settings1_SettingsSaved" /></form>
<script runat="server">
protected void Settings1_SettingsSaved(object sender, EventArgs e) { Response.Write("[settings saved]"); }
</script></body></html>
