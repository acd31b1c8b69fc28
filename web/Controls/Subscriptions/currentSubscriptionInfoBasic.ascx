<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Subscriptions_currentSubscriptionInfoBasic" %>
<ul>
    <li>
        <%= MediaLibrarianCore.TH.Translate("CommonStrings", "Text_SubscriptionLevel") %>:
        <asp:Label ID="labSubscriptionLevel" runat="server" />
    </li>
    <li id="liSubscriptionEnds" runat="server">
        <%= MediaLibrarianCore.TH.Translate("CommonStrings", "Label_SubscriptionEnds") %>:
        <asp:Literal ID="litSubscriptionEnds" runat="server" />
    </li>
</ul>
