<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_ddMaritalStatus" %>
<asp:DropDownList ID="ddEnum" runat="server" />
