<%@ Page Language="C#" Inherits="MediaLibrarian.WebCode.BaseSetupPage" %>
<%-- Test page: a page of the root setup. --%>
setup content
