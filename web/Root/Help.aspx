<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Help" RuntimeMasterPageFile="1Column.master" %>
<%@ Register TagPrefix="uc" TagName="helpContent" Src="~/Controls/helpContent.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <uc:helpContent ID="helpContent1" runat="server" />
</asp:Content>
