<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_ddContextTimePeriod" %>
<asp:DropDownList ID="ddEnum" runat="server" />
