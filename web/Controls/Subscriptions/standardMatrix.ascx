<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Subscriptions_standardMatrix" %>
<zalnoRo:HtmlTableWithColumns ID="table1" runat="server" class="subscriptionMatrix" />
