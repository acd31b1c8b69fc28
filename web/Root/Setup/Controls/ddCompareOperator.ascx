<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Setup_Controls_ddCompareOperator" %>
<asp:DropDownList ID="ddEnum" runat="server" />
