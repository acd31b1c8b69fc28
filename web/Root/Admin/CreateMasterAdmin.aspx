<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Admin_CreateMasterAdmin" RuntimeMasterPageFile="1Column.master" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="createNewUserSmall" Src="~/Controls/createNewUserSmall.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="cphMain" runat="server">
    <uc:InlineMessage ID="InlineMessage1" runat="server" />
    <asp:Panel ID="panelMain" runat="server">
        <p><%= MediaLibrarianCore.TH.Translate(this, "Text_CreateMasterAdmin") %></p>
        <uc:createNewUserSmall ID="createNewUserSmall1" runat="server" />
        <asp:Button ID="btnCreate" runat="server" OnClick="btnCreate_Click" Text="Create" />
    </asp:Panel>
    <asp:Panel ID="panelConfirm" runat="server" Visible="false">
        <p><%= MediaLibrarianCore.TH.Translate(this, "Text_MasterAdminCreated") %></p>
    </asp:Panel>
</asp:Content>
