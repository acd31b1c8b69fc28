<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="configEditor" Src="~/Root/Admin/Controls/configEditor.ascx" %>
<%-- Test page: the editor of the application settings. --%>
<html><body><form id="form1" runat="server"><asp:ScriptManager ID="ScriptManager1" runat="server" /><uc:configEditor ID="Editor1" runat="server" /></form></body></html>
