<%@ Page Language="C#" %>
<%-- Test page: the links of the root admin site map. --%>
<%@ Register TagPrefix="uc" TagName="siteMapLinks" Src="~/Root/Admin/Controls/siteMapLinks.ascx" %>
<form id="form1" runat="server"><uc:siteMapLinks ID="siteMapLinks1" runat="server" /></form>
