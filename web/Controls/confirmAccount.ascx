<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_confirmAccount" %>
<asp:Panel ID="panelAsk" runat="server" DefaultButton="btnConfirm">
    <ul>
        <li>User name: <zalnoRo:TextBoxPlus ID="txtUserName" runat="server" />
            <asp:RequiredFieldValidator ID="rfvUserName" runat="server" ControlToValidate="txtUserName" Text="*" Display="Dynamic" /></li>
        <li>Password: <zalnoRo:TextBoxPlus ID="txtPassword" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="txtPassword" Text="*" Display="Dynamic" /></li>
        <li>Site: <telerik:RadComboBox ID="txtSite" runat="server" DataTextField="SiteName" DataValueField="SiteName" EnableLoadOnDemand="true" OnItemsRequested="ddConfirm_ItemsRequested" />
            <asp:RequiredFieldValidator ID="rfvSites" runat="server" ControlToValidate="txtSite" Text="*" Display="Dynamic" /></li>
    </ul>
    <asp:Button ID="btnConfirm" runat="server" Text="Confirm" OnClick="btnConfirm_Click" />
</asp:Panel>
<asp:Panel ID="panelInform" runat="server" Visible="false">
    <p>The user name, password and site don't match a member who may go on.</p>
</asp:Panel>
