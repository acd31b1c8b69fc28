<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_wizardCreateNewSite" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="siteName" Src="~/Controls/siteName.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddSiteTemplate" Src="~/Controls/Site/ddSiteTemplate.ascx" %>
<%@ Register TagPrefix="uc" TagName="rblSiteAccessLevel" Src="~/Controls/Site/rblSiteAccessLevel.ascx" %>
<%@ Register TagPrefix="uc" TagName="createNewUserSmall" Src="~/Controls/createNewUserSmall.ascx" %>
<uc:InlineMessage ID="InlineMessage1" runat="server" />
<asp:Panel ID="panelMain" runat="server" CssClass="createSite" DefaultButton="btnCreate">
    <h3>1. The address of your site</h3>
    <uc:siteName ID="SiteName1" runat="server" />
    <h3>2. Its look</h3>
    <uc:ddSiteTemplate ID="ddSiteTemplate1" runat="server" />
    <h3>3. Who may see it</h3>
    <uc:rblSiteAccessLevel ID="rblSiteAccessLevel" runat="server" />
    <h3>4. Your account as its administrator</h3>
    <uc:createNewUserSmall ID="createNewUserSmall1" runat="server" />
    <p>
        <asp:CheckBox ID="cbTOS" runat="server" Text="I agree to the" />
        <asp:HyperLink ID="hlTOS" runat="server" Target="_blank" Text="terms of service" />
        <asp:CustomValidator ID="rfvcbTOS" runat="server" Display="Dynamic" OnServerValidate="rfvcbTOS_ServerValidate"
            ErrorMessage="Please agree to the terms of service." />
    </p>
    <asp:Button ID="btnCreate" runat="server" Text="Create my site" OnClick="btnCreate_Click" />
</asp:Panel>
<asp:Panel ID="panelConfirmation" runat="server" CssClass="createSiteConfirmation">
    <p>Your site is ready: <asp:HyperLink ID="hlURL" runat="server" /></p>
    <div id="divEmailConfirm" runat="server" visible="false">
        We have sent its details to <asp:Literal ID="litEmail" runat="server" />.
    </div>
    <div id="divPasswordDetails" runat="server" visible="false">
        Your password is <b><asp:Literal ID="litPassword" runat="server" /></b>.
        <asp:HyperLink ID="hlChangePassword" runat="server" Text="Change it" />
    </div>
</asp:Panel>
