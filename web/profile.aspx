<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProfilePage" %>
<%@ Register TagPrefix="uc" TagName="editUser" Src="~/Controls/Membership/editUser.ascx" %>
<%@ Register TagPrefix="uc" TagName="currentSubscriptionInfo" Src="~/Controls/Subscriptions/currentSubscriptionInfo.ascx" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Profile</title></head>
<body>
    <form id="form1" runat="server">
        <uc:InlineMessage ID="InlineMessage1" runat="server" />
        <uc:editUser ID="editUser1" runat="server" />
        <asp:Button ID="btnSaveChanges" runat="server" Text="Save changes" OnClick="btnSaveChanges_Click" />
        <fieldset id="fsSubscriptionInfo" runat="server">
            <legend>Subscription</legend>
            <uc:currentSubscriptionInfo ID="currentSubscriptionInfo1" runat="server" />
        </fieldset>
    </form>
</body>
</html>
