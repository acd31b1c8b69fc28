<%@ Control Language="C#" AutoEventWireup="true" Inherits="Admin_Controls_ddEvenLogType" %>
<asp:DropDownList ID="ddEnum" runat="server" AutoPostBack="true" />
