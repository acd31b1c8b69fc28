<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ManageClassifieds" RuntimeMasterPageFile="Main.master" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="gridClassifieds" Src="~/Controls/gridClassifieds.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <h1><%= ComponentName %></h1>
    <uc:gridClassifieds ID="gridClassifieds1" runat="server" />
</asp:Content>
