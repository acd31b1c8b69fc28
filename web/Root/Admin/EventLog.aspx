<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Admin_EventLog" RuntimeMasterPageFile="1Column.master" %>
<%@ Register TagPrefix="uc" TagName="viewEventLog" Src="~/Root/Admin/Controls/viewEventLog.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="cphMain" runat="server">
    <uc:viewEventLog ID="viewEventLog1" runat="server" />
</asp:Content>
