<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Subscriptions_btnUnsubscribe" %>
<asp:HyperLink ID="imgUnsubscribe" runat="server" Target="_top" ToolTip='<%$ TranslateS:CommonStrings.HyperLink_CancelSubscription %>' />
