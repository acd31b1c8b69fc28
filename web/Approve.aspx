<%@ Page Language="C#" AutoEventWireup="true" Inherits="Approve" %>
<%@ Register TagPrefix="uc" TagName="litCountry" Src="~/Controls/litCountry.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Approve member</title></head>
<body>
    <form id="form1" runat="server">
        <asp:MultiView ID="MultiView1" runat="server" ActiveViewIndex="0">
            <asp:View ID="viewApprove" runat="server">
                <h1>A new member waits for your approval</h1>
                <ul>
                    <li>User name: <asp:Literal ID="litUser" runat="server" /></li>
                    <li>E-mail: <asp:Literal ID="litEmail" runat="server" /></li>
                    <li>Gender: <asp:Literal ID="litGender" runat="server" /></li>
                    <li>Country: <uc:litCountry ID="litCountry" runat="server" /></li>
                </ul>
                <asp:Button ID="btnApprove" runat="server" Text="Approve" OnClick="btnApprove_Click" />
            </asp:View>
            <asp:View ID="viewNoUser" runat="server"><p>The member was not found, or the link has expired.</p></asp:View>
            <asp:View ID="viewAlreadyApproved" runat="server"><p>The member has already been approved.</p></asp:View>
            <asp:View ID="viewNotAuthorized" runat="server"><p>The member belongs to another site.</p></asp:View>
            <asp:View ID="viewApproved" runat="server"><p>The member is approved and has been told so by e-mail.</p></asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
