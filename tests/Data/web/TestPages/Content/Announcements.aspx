<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="announcements" Src="~/Widgets/Announcements.ascx" %>
<%-- Test page: the announcements widget as the home page's zone holds it. --%>
<html><body><form id="form1" runat="server"><uc:announcements ID="Announcements1" runat="server" Number="50" /></form></body></html>
