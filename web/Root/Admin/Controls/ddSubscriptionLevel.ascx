<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_ddSubscriptionLevel" %>
<asp:DropDownList ID="ddList" runat="server" DataSourceID="DataSource1" DataTextField="Name" DataValueField="SubscriptionLevelID" AppendDataBoundItems="true">
    <asp:ListItem Value="" Text='<%$ TranslateS:Root_Admin_Controls_ddSubscriptionLevel.Text_None %>' />
</asp:DropDownList>
<asp:ObjectDataSource ID="DataSource1" runat="server" TypeName="MediaLibrarianCore.SubscriptionLevelManager" SelectMethod="RetrieveAll" />
