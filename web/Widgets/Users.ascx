<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_Users" %>
<%@ Register TagPrefix="uc" TagName="listUsers" Src="~/Controls/Membership/listUsers.ascx" %>
<uc:listUsers ID="listUsers1" runat="server" />
