<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Setup_RootPages" ValidateRequest="false" MasterPageFile="~/Root/Setup/1Column.master" %>
<%@ Register TagPrefix="uc" TagName="editRootData" Src="~/Root/Setup/Controls/editRootData.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="cphContent" runat="server">
    <uc:editRootData ID="editRootData1" runat="server" />
</asp:Content>
