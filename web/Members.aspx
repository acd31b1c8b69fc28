<%@ Page Language="C#" AutoEventWireup="true" Inherits="MembersPage" %>
<%@ Register TagPrefix="uc" TagName="listUsers" Src="~/Controls/Membership/listUsers.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Members</title></head>
<body>
    <form id="form1" runat="server">
        <asp:PlaceHolder ID="phOwner" runat="server">
            <h2><asp:Localize ID="locOwner" runat="server" /></h2>
            <uc:listUsers ID="listOwners" runat="server" />
        </asp:PlaceHolder>
        <asp:UpdatePanel ID="upnlMembers" runat="server">
            <ContentTemplate>
                <asp:PlaceHolder ID="phMembers" runat="server">
                    <h2><asp:Localize ID="locMembers" runat="server" /></h2>
                    <asp:PlaceHolder ID="phSort" runat="server">
                        <asp:RadioButtonList ID="rblSortBy" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="rblSortBy_SelectedIndexChanged">
                            <asp:ListItem Text="Latest activity" Selected="True" />
                            <asp:ListItem Text="Newest" />
                            <asp:ListItem Text="Name" />
                        </asp:RadioButtonList>
                    </asp:PlaceHolder>
                    <uc:listUsers ID="listMembers" runat="server" />
                </asp:PlaceHolder>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
