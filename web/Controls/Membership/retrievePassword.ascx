<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Membership_retrievePassword" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="userSitePassword" Src="~/Controls/Membership/userSitePassword.ascx" %>
<uc:InlineMessage ID="InlineMessage1" runat="server" />
<asp:Panel ID="panelMain" runat="server" DefaultButton="btnRetrievePassword">
    <asp:PlaceHolder ID="phUserOrEmail" runat="server">
        <p>User name or e-mail: <zalnoRo:TextBoxPlus ID="txtUserOrEmail" runat="server" /></p>
    </asp:PlaceHolder>
    <uc:userSitePassword ID="userSitePassword1" runat="server" />
    <asp:Button ID="btnRetrievePassword" runat="server" Text="E-mail my password" OnClick="btnRetrievePassword_Click" />
</asp:Panel>
