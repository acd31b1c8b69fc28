<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="settings" Src="~/Controls/Blog/settingsBlog.ascx" %>
<%-- Test page: the blog settings as the manage blog page holds them (site from ?sn=). --%>
<html><body><form id="form1" runat="server"><uc:settings ID="Settings1" runat="server" /></form></body></html>
