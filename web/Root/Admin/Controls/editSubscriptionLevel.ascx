<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_editSubscriptionLevel" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="mslPaymentSchema" Src="~/Root/Admin/Controls/mslPaymentSchema.ascx" %>
<div class="form">
    <uc:InlineMessage ID="InlineMessage1" runat="server" />
    <asp:CustomValidator ID="cbValidObject" runat="server" Display="Dynamic" />
    <p>
        <label><%= MediaLibrarianCore.TH.Translate(this, "Label_Name") %></label>
        <zalnoRo:TextBoxPlus ID="txtName" runat="server" Columns="30" />
        <asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" Display="Dynamic" ErrorMessage="*" />
    </p>
    <p>
        <label><%= MediaLibrarianCore.TH.Translate(this, "Label_Description") %></label>
        <zalnoRo:TextBoxPlus ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="40" />
    </p>
    <p>
        <ml:FixedCheckBox ID="cbGivesAccessToAll" runat="server" AutoPostBack="true" OnCheckedChanged="cbGivesAccessToAll_CheckedChanged" Text='<%$ TranslateS:Root_Admin_Controls_editSubscriptionLevel.Label_GivesAccessToAll %>' />
        <ml:FixedCheckBox ID="cbIncludeVideos" runat="server" Text='<%$ TranslateS:Root_Admin_Controls_editSubscriptionLevel.Label_IncludeVideos %>' />
        <ml:FixedCheckBox ID="cbIncludeAudio" runat="server" Text='<%$ TranslateS:Root_Admin_Controls_editSubscriptionLevel.Label_IncludeAudio %>' />
        <ml:FixedCheckBox ID="cbIncludeBlog" runat="server" Text='<%$ TranslateS:Root_Admin_Controls_editSubscriptionLevel.Label_IncludeBlog %>' />
        <ml:FixedCheckBox ID="cbIncludeForms" runat="server" Text='<%$ TranslateS:Root_Admin_Controls_editSubscriptionLevel.Label_IncludeForms %>' />
        <ml:FixedCheckBox ID="cbIncludeUsers" runat="server" Text='<%$ TranslateS:Root_Admin_Controls_editSubscriptionLevel.Label_IncludeUsers %>' />
        <ml:FixedCheckBox ID="cbIncludePayPal" runat="server" Text='<%$ TranslateS:Root_Admin_Controls_editSubscriptionLevel.Label_IncludePayPal %>' />
    </p>
    <p>
        <label><%= MediaLibrarianCore.TH.Translate(this, "Label_NumberOfMedia") %></label>
        <zalnoRo:TextBoxPlus ID="txtNumberOfMedia" runat="server" Columns="6" />
        <ml:FixedCheckBox ID="cbUnlimitedNumberOfMedia" runat="server" AutoPostBack="true" Text='<%$ TranslateS:Root_Admin_Controls_editSubscriptionLevel.Label_Unlimited %>' />
        <asp:CompareValidator ID="cvNumberOfMedia" runat="server" ControlToValidate="txtNumberOfMedia" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="*" />
    </p>
    <p>
        <label><%= MediaLibrarianCore.TH.Translate(this, "Label_QuotaInMB") %></label>
        <zalnoRo:TextBoxPlus ID="txtQuota" runat="server" Columns="6" />
        <ml:FixedCheckBox ID="cbUnlimitedQuota" runat="server" AutoPostBack="true" Text='<%$ TranslateS:Root_Admin_Controls_editSubscriptionLevel.Label_Unlimited %>' />
        <asp:CompareValidator ID="cvQuota" runat="server" ControlToValidate="txtQuota" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="*" />
    </p>
    <p>
        <label><%= MediaLibrarianCore.TH.Translate(this, "Label_Order") %></label>
        <zalnoRo:TextBoxPlus ID="txtOrder" runat="server" Columns="4" />
        <asp:CompareValidator ID="cvOrder" runat="server" ControlToValidate="txtOrder" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" ErrorMessage="*" />
    </p>
    <p>
        <ml:FixedCheckBox ID="cbIsDefault" runat="server" Text='<%$ TranslateS:Root_Admin_Controls_editSubscriptionLevel.Label_IsDefault %>' />
    </p>
    <p>
        <label><%= MediaLibrarianCore.TH.Translate(this, "Label_PaymentSchemas") %></label>
        <uc:mslPaymentSchema ID="mslPaymentSchema1" runat="server" />
        <asp:HyperLink ID="hlManagePayments" runat="server" NavigateUrl="~/Root/Admin/Subscriptions/PaymentOptions.aspx" Text='<%# MediaLibrarianCore.TH.Translate(this, "Text_ManagePaymentSchemas") %>' />
    </p>
</div>
