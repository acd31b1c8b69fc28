<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_siteName" %>
<%@ Register TagPrefix="uc" TagName="txtSiteName" Src="~/Controls/txtSiteName.ascx" %>
<asp:Panel ID="panelPickAddress" runat="server" CssClass="siteAddress">
    <%= MediaLibrarianCore.Helpers.ConfigHelper.RootSite.URL %><uc:txtSiteName ID="txtSiteName1" runat="server" />
</asp:Panel>
<asp:Panel ID="panelAddress" runat="server" CssClass="siteAddress">
    <%= MediaLibrarianCore.Helpers.ConfigHelper.RootSite.URL %><asp:Label ID="labSiteName" runat="server" />
</asp:Panel>
