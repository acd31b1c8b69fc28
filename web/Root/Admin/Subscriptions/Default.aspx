<%@ Page Language="C#" AutoEventWireup="true" Inherits="MediaLibrarian.WebCode.BaseRootAdminPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
        <asp:SiteMapPath ID="SiteMapPath1" runat="server" />
        <asp:SiteMapDataSource ID="smdsSubscriptions" runat="server" StartingNodeUrl="~/Root/Admin/Subscriptions/Default.aspx" ShowStartingNode="false" />
        <asp:Repeater ID="rptPages" runat="server" DataSourceID="smdsSubscriptions">
            <HeaderTemplate><ul></HeaderTemplate>
            <ItemTemplate>
                <li><asp:HyperLink runat="server" NavigateUrl='<%# Eval("Url") %>' Text='<%# Eval("Title") %>' /> <%# Eval("Description") %></li>
            </ItemTemplate>
            <FooterTemplate></ul></FooterTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
