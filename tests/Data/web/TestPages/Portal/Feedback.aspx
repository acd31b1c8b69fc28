<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="feedbackQuestion" Src="~/Controls/feedbackQuestion.ascx" %>
<%-- Test page: the question form of the contact page. --%>
<html><body><form id="form1" runat="server"><uc:feedbackQuestion ID="feedbackQuestion1" runat="server" /></form></body></html>
