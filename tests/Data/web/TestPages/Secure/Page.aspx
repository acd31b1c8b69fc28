<%@ Page Language="C#" %>
<%-- Test page behind forms authentication. --%>
<%= MediaLibrarianCore.Helpers.SiteHelper.GetCurrentSiteName() %>
