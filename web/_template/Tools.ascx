<%@ Control Language="C#" AutoEventWireup="true" Inherits="_template_Tools" %>
<%@ Register TagPrefix="uc" TagName="feedbackLink" Src="~/Controls/feedbackLink.ascx" %>
<div class="tools">
    <asp:PlaceHolder ID="phAuthenticated" runat="server">
        <span class="toolsUser"><asp:LoginName ID="LoginName1" runat="server" /></span>
        <asp:HyperLink ID="hlProfile" runat="server" Text="Profile" />
        <asp:HyperLink ID="hlMembers" runat="server" Text="Members" />
        <asp:HyperLink ID="hlChangePassword" runat="server" Text="Change password" />
        <asp:LoginStatus ID="hlLogOut" runat="server" LogoutText="Log out" LogoutAction="Refresh" OnLoggedOut="LoginStatus_LoggedOut" />
    </asp:PlaceHolder>
    <asp:HyperLink ID="hlLogin" runat="server" Text="Log in" />
    <asp:PlaceHolder ID="phAdmin" runat="server">
        <asp:HyperLink ID="hlEditSite" runat="server" Text="Site settings" NavigateUrl='<%# SiteHelperObject.AdminURL %>' />
        <asp:HyperLink ID="hlManageFunFacts" runat="server" Text="Fun facts" NavigateUrl='<%# SiteHelperObject.GetSiteURL("Admin/ManageFunFacts.aspx") %>' />
        <asp:HyperLink ID="hlManageForms" runat="server" Text="Forms" NavigateUrl='<%# SiteHelperObject.GetSiteURL("Admin/ManageForms.aspx") %>' />
        <asp:HyperLink ID="hlManageNotifications" runat="server" Text="Notifications" NavigateUrl='<%# SiteHelperObject.GetSiteURL("Admin/ManageNotifications.aspx") %>' />
    </asp:PlaceHolder>
    <asp:HyperLink ID="hlFindOthers" runat="server" Text="Find other sites" NavigateUrl='<%# MediaLibrarianCore.Helpers.URLs.ResolveToExternal("~/Root/Default.aspx") %>' />
    <zalnoRo:RemoteWindowLink ID="hlHelp" runat="server" Text="Help" NavigateUrl='<%# MediaLibrarianCore.Helpers.URLs.External_MembersGuideURL %>' />
    <uc:feedbackLink ID="FeedBackLink1" runat="server" />
</div>
