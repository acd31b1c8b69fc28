<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_NoCookies" MasterPageFile="~/_template/Root/Default/1Column.master" RuntimeMasterPageFile="1Column.master" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <h1><%= MediaLibrarianCore.TH.Translate(this, "Text_CookiesNeeded") %></h1>
    <p><%= MediaLibrarianCore.TH.Translate(this, "Text_EnableCookies") %></p>
</asp:Content>
