<%@ Page Language="C#" AutoEventWireup="true" Inherits="MediaLibrarian.Tests.HeaderInfoTestPage" %>
<%@ Register TagPrefix="uc" TagName="headerInfo" Src="~/Controls/headerInfo.ascx" %>
<%-- Test page: the header editor as the site settings declare it, bound to a stored header image. --%>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server" enctype="multipart/form-data">
<uc:headerInfo ID="HeaderInfo1" runat="server" />
<asp:Button ID="btnRead" runat="server" OnClick="btnRead_Click" />
</form></body></html>
