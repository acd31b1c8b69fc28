<%@ Page Language="C#" AutoEventWireup="true" Inherits="Login" RuntimeMasterPageFile="Main.master" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="createNewUserSmall" Src="~/Controls/createNewUserSmall.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <uc:InlineMessage ID="InlineMessage1" runat="server" />
    <div class="loginText"><asp:Literal ID="litLoginText" runat="server" /></div>
    <asp:Panel ID="pnlLogin" runat="server">
        <h2>Log in</h2>
        <asp:Login ID="Login1" runat="server">
            <LayoutTemplate>
                <asp:Label ID="UserNameLabel" runat="server" AssociatedControlID="UserName" Text="User name:" />
                <asp:TextBox ID="UserName" runat="server" />
                <asp:RequiredFieldValidator ID="rfvUserName" runat="server" ControlToValidate="UserName" ValidationGroup="Login1" Display="Dynamic" Text="*" />
                <asp:Label ID="PasswordLabel" runat="server" AssociatedControlID="Password" Text="Password:" />
                <asp:TextBox ID="Password" runat="server" TextMode="Password" />
                <asp:CheckBox ID="RememberMe" runat="server" Text="Remember me" />
                <asp:Literal ID="FailureText" runat="server" EnableViewState="false" />
                <asp:Button ID="LoginButton" runat="server" Text="Log in" ValidationGroup="Login1" OnClick="LoginButton_Click" />
            </LayoutTemplate>
        </asp:Login>
        <asp:HyperLink ID="hlProblems" runat="server" Text="Forgot your password?" />
    </asp:Panel>
    <asp:Panel ID="pnlSignUp" runat="server" CssClass="pnlSignUp">
        <asp:MultiView ID="MultiView1" runat="server" ActiveViewIndex="0">
            <asp:View ID="viewJoinSite" runat="server">
                <h2>Join the site</h2>
                <uc:createNewUserSmall ID="CreateNewUserSmall1" runat="server" />
                <asp:Button ID="btnSignUp" runat="server" Text="Sign up" OnClick="btnSignUp_Click" />
            </asp:View>
            <asp:View ID="viewThankYou" runat="server">
                <p>Thank you for joining. The site's administrator will approve your membership; you will get an e-mail then.</p>
            </asp:View>
        </asp:MultiView>
    </asp:Panel>
</asp:Content>
