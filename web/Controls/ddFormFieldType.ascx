<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_ddFormFieldType" %>
<asp:DropDownList ID="ddEnum" runat="server" AutoPostBack="true" CausesValidation="false" />
