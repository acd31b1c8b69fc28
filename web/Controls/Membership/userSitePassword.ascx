<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Membership_userSitePassword" %>
<asp:HiddenField ID="hfSiteName" runat="server" />
<asp:HiddenField ID="hfSelectedSite" runat="server" />
<ul>
    <li>User name or e-mail: <zalnoRo:TextBoxPlus ID="txtUserNameOrEmail" runat="server" AutoPostBack="true" OnTextChanged="txtUserNameOrEmail_TextChanged" />
        <asp:RequiredFieldValidator ID="rfvUserName" runat="server" ControlToValidate="txtUserNameOrEmail" Text="*" Display="Dynamic" /></li>
    <li id="liPwd" runat="server">Password: <zalnoRo:TextBoxPlus ID="txtPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="rfvPassword" runat="server" ControlToValidate="txtPassword" Text="*" Display="Dynamic" /></li>
    <li id="liSites" runat="server">Site: <asp:DropDownList ID="ddSites" runat="server" DataTextField="SiteName" DataValueField="SiteName" OnDataBound="ddSites_DataBound" />
        <asp:RequiredFieldValidator ID="rfvSites" runat="server" ControlToValidate="ddSites" Text="*" Display="Dynamic" /></li>
</ul>
<asp:UpdateProgress ID="UpdateProgress1" runat="server">
    <ProgressTemplate>Looking for your sites...</ProgressTemplate>
</asp:UpdateProgress>
