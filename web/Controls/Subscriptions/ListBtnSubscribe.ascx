<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.ListBtnSubscribe" %>
<%@ Register TagPrefix="uc" TagName="btnSubscribe" Src="~/Controls/Subscriptions/btnSubscribe.ascx" %>
<asp:Repeater ID="rptButtons" runat="server">
    <ItemTemplate>
        <uc:btnSubscribe runat="server" DataSource='<%# Container.DataItem %>' DataSourceSubscriptionLevel='<%# SubscriptionLevel %>' />
    </ItemTemplate>
</asp:Repeater>
