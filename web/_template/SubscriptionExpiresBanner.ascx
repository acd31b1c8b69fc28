<%@ Control Language="C#" AutoEventWireup="true" Inherits="_template_SubscriptionExpiresBanner" %>
<div class="subscriptionExpiresBanner">
    <asp:Literal ID="litYourTrialWillExpire" runat="server" />
    <asp:Literal ID="litSubscriptionFee" runat="server" />
    <asp:HyperLink runat="server" NavigateUrl='<%# SiteHelperObject.SubscribeURL %>' Text='<%# MediaLibrarianCore.TH.Translate(this, "Text_Subscribe") %>' />
</div>
