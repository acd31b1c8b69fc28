<%@ Page Language="C#" Inherits="MediaLibrarian.Tests.GatedTestPage" %>
<%-- Test page on BasePage: the licence gate answers before it renders. --%>
<html><body><form id="form1" runat="server">gated content</form></body></html>
