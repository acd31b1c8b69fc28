<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.Controls_litCountry" %>
<asp:Literal ID="litCountry" runat="server" />
