<%@ Page Language="C#" %>
<%-- Test page: fails, so Application_Error runs. --%>
<% throw new System.InvalidOperationException("Test page failure"); %>
