<%@ Page Language="C#" %>
<%-- Test page: shows the path and path info the request reaches the page with. --%>
<%= Request.FilePath %>|<%= Request.PathInfo %>
