<%@ Page Language="C#" AutoEventWireup="true" Inherits="FunFacts_Default" RuntimeMasterPageFile="Main.master" %>
<%@ Register TagPrefix="uc" TagName="manageFunFacts" Src="~/Controls/manageFunFacts.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <h1><%= ComponentName %></h1>
    <uc:manageFunFacts ID="manageFunFacts1" runat="server" ReadOnly="true" />
</asp:Content>
