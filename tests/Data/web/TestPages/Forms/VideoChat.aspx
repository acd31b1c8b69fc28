<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="videoChat" Src="~/Widgets/VideoChat.ascx" %>
<%-- Test page: the video chat widget as the form page holds it (site from ?sn=). --%>
<html><body><form id="form1" runat="server"><asp:ScriptManager ID="ScriptManager1" runat="server" /><uc:videoChat ID="VideoChat1" runat="server" /></form></body></html>
