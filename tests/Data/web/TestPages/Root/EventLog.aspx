<%@ Page Language="C#" %>
<%-- Test page: the root admin's event log viewer. --%>
<%@ Register TagPrefix="uc" TagName="viewEventLog" Src="~/Root/Admin/Controls/viewEventLog.ascx" %>
<form id="form1" runat="server"><uc:viewEventLog ID="viewEventLog1" runat="server" /></form>
