<%@ Page Language="C#" %>
<%-- Signs the member "user" in (the forms ticket cookie). --%>
<% System.Web.Security.FormsAuthentication.SetAuthCookie(Request.QueryString["user"], false); %>
