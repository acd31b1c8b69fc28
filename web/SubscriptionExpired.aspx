<%@ Page Language="C#" MasterPageFile="~/MasterPage/Main.master" AutoEventWireup="true" Inherits="SubscriptionExpired" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <form id="form1" runat="server">
        <telerik:RadScriptManager ID="ScriptManager1" runat="server" />
        <div class="divContent">
            <uc:InlineMessage ID="InlineMessage1" runat="server" />
            <h2><%= MediaLibrarianCore.TH.Translate(this, "Text_SubscriptionExpired") %></h2>
            <p><%= MediaLibrarianCore.TH.Translate(this, "Text_SiteIsNotAvailable") %></p>
            <asp:LinkButton ID="btnSendMessage" runat="server" CausesValidation="false"
                OnClientClick='<%# "return OpenSendMessageWindow(\u0027" + HttpUtility.JavaScriptStringEncode(SiteHelperObject.SiteName) + "\u0027);" %>'
                Text='<%# MediaLibrarianCore.TH.Translate(this, "Text_SendMessageToOwner") %>' />
            <asp:HyperLink ID="hlFeedback" runat="server" Text='<%# MediaLibrarianCore.TH.Translate(this, "Text_AskUs") %>' />
        </div>
        <telerik:RadWindow ID="wndSendMessage" runat="server" Modal="true" />
    </form>
</asp:Content>
