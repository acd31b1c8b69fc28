<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_litCurrency" %>
<asp:Literal ID="litCurrency" runat="server" />
