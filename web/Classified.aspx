<%@ Page Language="C#" AutoEventWireup="true" Inherits="ClassifiedPage" RuntimeMasterPageFile="Main.master" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="viewClassified" Src="~/Controls/Classifieds/viewClassified.ascx" %>
<%@ Register TagPrefix="uc" TagName="listClassifieds" Src="~/Controls/Classifieds/listClassifieds.ascx" %>
<%@ Register TagPrefix="uc" TagName="UpdateProgress" Src="~/Controls/UpdateProgress.ascx" %>
<%@ Register TagPrefix="uc" TagName="StyledPanel" Src="~/Controls/StyledPanel.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <h1><%= ComponentName %></h1>
    <ul class="componentMenu">
        <li id="liSeeAll" runat="server"><a href='<%# ResolveUrl(GetSeeAllLink()) %>'>All classifieds</a></li>
        <li id="liManage" runat="server"><a href='<%# ResolveUrl(SiteHelperObject.GetSiteURL("Admin/ManageClassifieds.aspx")) %>'>Manage classifieds</a></li>
        <li id="liContact" runat="server"><asp:LinkButton ID="btnContactOwner" runat="server" Text="Contact the owner" OnClientClick="openContactOwner(); return false;" /></li>
    </ul>
    <asp:Panel ID="panelExpired" runat="server" Visible="false" CssClass="expired">This ad has expired.</asp:Panel>
    <uc:viewClassified ID="viewClassified1" runat="server" />
    <asp:UpdatePanel ID="upListClassifieds" runat="server">
        <ContentTemplate>
            <uc:listClassifieds ID="listClassifieds1" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <uc:UpdateProgress ID="UpdateProgress1" runat="server" />
    <uc:StyledPanel ID="boxInfo" runat="server">
        <Content>The site's own ads are posted and changed on the page that manages classifieds.</Content>
    </uc:StyledPanel>
    <telerik:RadWindow ID="wndContactOwner" runat="server" Modal="true" Title="Contact the owner" Width="500px" Height="450px" />
    <script type="text/javascript">
        function openContactOwner() { $find('<%= wndContactOwner.ClientID %>').show(); }
    </script>
</asp:Content>
