<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_contactOwner" %>
<%@ Register TagPrefix="uc" TagName="confirmAccount" Src="~/Controls/confirmAccount.ascx" %>
<%@ Register TagPrefix="uc" TagName="txtEmail" Src="~/Controls/txtEmail.ascx" %>
<asp:MultiView ID="MultiView1" runat="server" ActiveViewIndex="0">
    <asp:View ID="ViewNotAuthorized" runat="server">
        <p>Sign in with your account on one of the portal's sites to write to the owner.</p>
        <uc:confirmAccount ID="ConfirmAccount1" runat="server" OnAccountConfirmed="ConfirmAccount1_AccountConfirmed" />
    </asp:View>
    <asp:View ID="ViewContact" runat="server">
        <p><asp:Literal ID="litMemberOfTheSite" runat="server" />
            <asp:LinkButton ID="btnLogOut" runat="server" Text="Not you?" CausesValidation="false" OnClick="btnLogOut_Click" /></p>
        <asp:HiddenField ID="hfAuthenticatedSiteName" runat="server" />
        <ul>
            <li>Your e-mail: <uc:txtEmail ID="txtFrom" runat="server" ValidationGroup="ContactOwnerVG" /></li>
            <li>Subject: <zalnoRo:TextBoxPlus ID="txtSubject" runat="server" Columns="50" />
                <asp:RequiredFieldValidator ID="rfvSubject" runat="server" ControlToValidate="txtSubject" Text="*" Display="Dynamic" ValidationGroup="ContactOwnerVG" /></li>
            <li>Message: <zalnoRo:TextBoxPlus ID="txtBody" runat="server" TextMode="MultiLine" Rows="8" Columns="50" />
                <asp:RequiredFieldValidator ID="rfvBody" runat="server" ControlToValidate="txtBody" Text="*" Display="Dynamic" ValidationGroup="ContactOwnerVG" /></li>
        </ul>
        <asp:Button ID="btnSendMessage" runat="server" Text="Send" ValidationGroup="ContactOwnerVG" OnClick="btnSendMessage_Click" />
    </asp:View>
    <asp:View ID="ViewMessageSent" runat="server">
        <p><asp:Literal ID="litYourMessageHasBeenSent" runat="server" /></p>
    </asp:View>
</asp:MultiView>
