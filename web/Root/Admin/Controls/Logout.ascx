<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_Logout" %>
<asp:LinkButton ID="btnLogout" runat="server" CausesValidation="false" OnClick="btnLogout_Click"><%= MediaLibrarianCore.TH.Translate(this, "Text_Logout") %></asp:LinkButton>
