<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.Root_Admin_Login" RuntimeMasterPageFile="1Column.master" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="cphMain" runat="server">
    <h1><%= MediaLibrarianCore.TH.Translate("Root_Admin_Login", "Text_Title") %></h1>
    <uc:InlineMessage ID="InlineMessage1" runat="server" />
    <asp:Panel ID="panelLogin" runat="server" DefaultButton="btnLogin" CssClass="rootAdminLogin">
        <p>
            <%= MediaLibrarianCore.TH.Translate("Root_Admin_Login", "Text_UserName") %><br />
            <zalnoRo:TextBoxPlus ID="txtUserName" runat="server" MaxLength="50" />
            <asp:RequiredFieldValidator ID="rfvUserName" runat="server" ControlToValidate="txtUserName" Display="Dynamic" Text="*" />
        </p>
        <p>
            <%= MediaLibrarianCore.TH.Translate("Root_Admin_Login", "Text_Password") %><br />
            <zalnoRo:TextBoxPlus ID="txtPassword" runat="server" TextMode="Password" MaxLength="50" />
            <asp:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="txtPassword" Display="Dynamic" Text="*" />
        </p>
        <asp:Button ID="btnLogin" runat="server" OnClick="btnLogin_Click" Text="Login" />
    </asp:Panel>
</asp:Content>
