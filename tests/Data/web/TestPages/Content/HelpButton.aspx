<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="help" Src="~/Controls/helpSingleTopic.ascx" %>
<%-- Test page: a page's help button. --%>
<html><body><form id="form1" runat="server"><uc:help ID="Help1" runat="server" HelpTopicID="Upload Audio" VideoTitle="A&amp;B" /></form></body></html>
