<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_ddCurrency" %>
<asp:DropDownList ID="ddEnum" runat="server" />
