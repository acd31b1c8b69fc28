<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Default" RuntimeMasterPageFile="1Column.master" %>
<%@ Register TagPrefix="uc" TagName="siteMapLinks" Src="~/Root/Admin/Controls/siteMapLinks.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="cphMain" runat="server">
    <uc:siteMapLinks ID="siteMapLinks1" runat="server" />
</asp:Content>
