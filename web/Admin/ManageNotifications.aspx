<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ManageNotifications" %>
<%@ Register TagPrefix="uc" TagName="editNotification" Src="~/Controls/Notifications/editNotification.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title><%= MediaLibrarianCore.TH.Translate(this, "Text_Title") %></title></head>
<body>
    <form id="form1" runat="server">
        <h1><%= MediaLibrarianCore.TH.Translate(this, "Text_Title") %></h1>
        <h2><%= MediaLibrarianCore.TH.Translate(this, "Text_Inbound") %></h2>
        <asp:Repeater ID="rptNotificationsInbound" runat="server">
            <ItemTemplate>
                <uc:editNotification ID="editNotification1" runat="server" DataSource='<%# Container.DataItem %>' />
            </ItemTemplate>
        </asp:Repeater>
        <asp:PlaceHolder ID="phOutbound" runat="server">
            <h2><%= MediaLibrarianCore.TH.Translate(this, "Text_Outbound") %></h2>
            <asp:Repeater ID="rptNotificationsOutbound" runat="server">
                <ItemTemplate>
                    <uc:editNotification ID="editNotification1" runat="server" DataSource='<%# Container.DataItem %>' />
                </ItemTemplate>
            </asp:Repeater>
        </asp:PlaceHolder>
    </form>
</body>
</html>
