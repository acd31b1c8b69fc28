<%@ Page Language="C#" MasterPageFile="~/_template/The_Winter/Main_WithSide.master" %>
<%-- Test page: a page in a site template's master page. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="cphMain" runat="server">skinned content</asp:Content>
