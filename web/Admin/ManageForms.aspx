<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ManageForms" RuntimeMasterPageFile="Main.master" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="gridForms" Src="~/Controls/Form/gridForms.ascx" %>
<%@ Register TagPrefix="uc" TagName="gridFormResults" Src="~/Controls/Form/gridFormResults.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <h1><%= ComponentName %></h1>
    <uc:gridForms ID="gridForms1" runat="server" />
    <h2>Entries</h2>
    <uc:gridFormResults ID="gridFormResults1" runat="server" />
</asp:Content>
