<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Admin_About" RuntimeMasterPageFile="1Column.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="cphMain" runat="server">
    <h1><%= MediaLibrarianCore.TH.Translate(this, "Text_Title") %></h1>
    <p><%= MediaLibrarianCore.TH.Translate(this, "Text_EngineVersion") %> <%= GetEngineVersion() %></p>
</asp:Content>
