<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Common_litMustBeLoggedIn" %>
<asp:Literal ID="litMustBeLoggedIn" runat="server" />
