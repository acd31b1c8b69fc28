<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Create" RuntimeMasterPageFile="1Column.master" Title="Create your site" %>
<%@ Register TagPrefix="uc" TagName="wizardCreateNewSite" Src="~/Controls/wizardCreateNewSite.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="cphMain" runat="server">
    <telerik:RadScriptManager ID="ScriptManager1" runat="server" />
    <asp:PlaceHolder ID="phTop" runat="server" />
    <table class="createSitePage">
        <tr>
            <td class="left"><asp:PlaceHolder ID="phLeft" runat="server" /></td>
            <td class="main"><uc:wizardCreateNewSite ID="wizardCreateNewSite1" runat="server" OnSiteCreated="wizardCreateNewSite1_SiteCreated" /></td>
            <td class="right"><asp:PlaceHolder ID="phRight" runat="server" /></td>
        </tr>
    </table>
    <asp:PlaceHolder ID="phBottom" runat="server" />
</asp:Content>
