<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Register TagPrefix="uc" TagName="retrievePassword" Src="~/Controls/Membership/retrievePassword.ascx" %>
<%-- Test page: the site's retrieve-password control on a page without the licence gate (BasePage pages carry a ScriptManager too). --%>
<html><body><form id="form1" runat="server"><asp:ScriptManager ID="ScriptManager1" runat="server" /><uc:retrievePassword ID="retrievePassword1" runat="server" /></form></body></html>
