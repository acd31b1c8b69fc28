<%@ Import namespace="MediaLibrarianCore" %>
<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Subscriptions_currentSubscriptionInfo" %>
<%@ Register TagPrefix="ML" Src="~/Controls/Subscriptions/listTransactions.ascx" TagName="ListTransactions" %>
<div id="divSubscriptionInfo">
  <ul>
    <li>
        <ML:TranslatedText ContextKey="CommonStrings" KeyID="Text_SubscriptionLevel" runat="server">:</ML:TranslatedText> 
        <asp:label runat="server" ID="labSubscriptionLevel"></asp:label>
        <asp:Literal ID="litFree" runat="server" />
        <br />
    </li>
    <li runat="server" id="liSubscriptionEnds">
      <ML:TranslatedText ContextKey="CommonStrings" KeyID="Label_SubscriptionEnds" runat="server">:</ML:TranslatedText>
      <asp:Literal runat="server" ID="litSubscriptionEnds"></asp:Literal>
      <br />
    </li>
    <li>
      <ML:TranslatedText ContextKey="CommonStrings" KeyID="Label_Access" runat="server">:</ML:TranslatedText>
        <asp:Literal ID="litAccessLevel" runat="server" />
        <r2:TranslatedHyperLink runat="server" id="hlUpgrade" KeyContext="ReportsFrontEnd" KeyID="HyperLink_DownloadUpgrade">
          Upgrade subscription
        </r2:TranslatedHyperLink>
        <r2:TranslatedHyperLink runat="server" id="hlCancel" KeyContext="CommonStrings" KeyID="HyperLink_CancelSubscription"
          CssClass="btn">
          Cancel subscription
        </r2:TranslatedHyperLink>
        <r2:TranslatedHyperLink runat="server" id="hlSubscribe" KeyContext="ReportsFrontEnd" KeyID="HyperLink_DownloadSubscribe">
          Subscribe
        </r2:TranslatedHyperLink>
    </li>
  </ul>
<div class="form-container span6 paymenthistory" style="margin-left: 1px" id="divPaymentHistory" runat="server">
    <h2>
        <ML:TranslatedText ContextKey="CommonStrings" KeyID="SectionHeader_PaymentHistory" runat="server" />
    </h2>
    <ML:ListTransactions ID="listTransactions1" runat="server" />
</div>
</div>
