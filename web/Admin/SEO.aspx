<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_SEO" RuntimeMasterPageFile="Main.master" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="editMetaTags" Src="~/Controls/editMetaTags.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Controls/Menu.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <h1>Search engines</h1>
    <uc:InlineMessage ID="labMessage" runat="server" />
    <uc:editMetaTags ID="EditMetaTags1" runat="server" />
    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
</asp:Content>
<asp:Content ID="contentSide" ContentPlaceHolderID="cphSideNavigation" runat="server">
    <uc:Menu ID="Menu1" runat="server" />
</asp:Content>
