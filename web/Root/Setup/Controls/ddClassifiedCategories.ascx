<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Setup_Controls_ddClassifiedCategories" %>
<asp:DropDownList ID="ddList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddList_SelectedIndexChanged" />
