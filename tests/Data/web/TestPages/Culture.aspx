<%@ Page Language="C#" %>
<%-- Test page: shows the request's UI culture. --%>
<%= System.Threading.Thread.CurrentThread.CurrentUICulture.Name %>
