<%@ Page Language="C#" AutoEventWireup="true" Inherits="OptOut" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Opt out</title></head>
<body>
    <form id="form1" runat="server">
        <h1><asp:Literal ID="litHeader" runat="server" /></h1>
        <asp:MultiView ID="MultiView1" runat="server" ActiveViewIndex="0">
            <asp:View ID="viewConfirm" runat="server">
                <asp:PlaceHolder ID="phOptOut" runat="server" Visible="false">
                    <p><asp:Literal ID="litUser" runat="server" /> (<asp:Literal ID="litEmail" runat="server" />)</p>
                    <asp:Button ID="btnRemoveMe" runat="server" Text="Send me no more e-mails" OnClick="btnRemoveMe_Click" />
                </asp:PlaceHolder>
            </asp:View>
            <asp:View ID="viewRemoved" runat="server"><p>You will receive no more e-mails from this site.</p></asp:View>
            <asp:View ID="viewNoUser" runat="server"><p>The member was not found.</p></asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
