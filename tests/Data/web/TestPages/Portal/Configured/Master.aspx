<%@ Page Language="C#" MasterPageFile="~/_template/Root/Default/1Column.master" %>
<%-- Test page: the default root master page around a plain page. --%>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">main content</asp:Content>
