<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ManageFunFacts" RuntimeMasterPageFile="Main.master" %>
<%@ Register TagPrefix="uc" TagName="settingsFunFacts" Src="~/Controls/FunFacts/settingsFunFacts.ascx" %>
<%@ Register TagPrefix="uc" TagName="manageFunFacts" Src="~/Controls/manageFunFacts.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <h1><%= ComponentName %></h1>
    <uc:settingsFunFacts ID="SettingsFunFacts1" runat="server" OnSettingsSaved="SettingsFunFacts1_SettingsSaved" />
    <uc:manageFunFacts ID="ManageFunFacts1" runat="server" />
</asp:Content>
