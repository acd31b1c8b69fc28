<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_ddGender" %>
<asp:DropDownList ID="ddEnum" runat="server" />
