<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_ddPaymentPeriodUnit" %>
<asp:DropDownList ID="ddEnum" runat="server" />
