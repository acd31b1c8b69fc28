<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Subscriptions_BasicSettings" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="cbTrueFalse" Src="~/Widgets/PropertyEditors/cbTrueFalse.ascx" %>
<%@ Register TagPrefix="uc" TagName="txtEmail" Src="~/Controls/txtEmail.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
        <telerik:RadScriptManager ID="ScriptManager1" runat="server" />
        <asp:SiteMapPath ID="SiteMapPath1" runat="server" />
        <uc:InlineMessage ID="InlineMessage1" runat="server" />
        <fieldset>
            <p>
                <label><%= MediaLibrarianCore.TH.Translate(this, "Label_Enabled") %></label>
                <uc:cbTrueFalse ID="cbEnabled" runat="server" />
            </p>
            <p>
                <label><%= MediaLibrarianCore.TH.Translate(this, "Label_TrialPeriodInDays") %></label>
                <zalnoRo:TextBoxPlus ID="txtTrialPeriodInDays" runat="server" Columns="5" />
                <asp:RequiredFieldValidator ID="rfvTrialPeriodInDays" runat="server" ControlToValidate="txtTrialPeriodInDays" Display="Dynamic" ErrorMessage="*" />
                <asp:RangeValidator ID="rvTrialPeriodInDays" runat="server" ControlToValidate="txtTrialPeriodInDays" Type="Integer" MinimumValue="0" MaximumValue="3650" Display="Dynamic" ErrorMessage="*" />
            </p>
            <p>
                <label><%= MediaLibrarianCore.TH.Translate(this, "Label_PayPalBusinessEmail") %></label>
                <uc:txtEmail ID="txtEmail1" runat="server" />
            </p>
            <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text='<%$ TranslateS:CommonStrings.Save %>' />
        </fieldset>
        <asp:Panel ID="panelTextsHeader" runat="server" CssClass="collapsibleHeader">
            <asp:ImageButton ID="imgExpandTexts" runat="server" ImageUrl="~/Pictures/expand.png" CausesValidation="false" OnClientClick="return false;" />
            <%= MediaLibrarianCore.TH.Translate(this, "Text_HowToSetIPN") %>
        </asp:Panel>
        <asp:Panel ID="panelTextsContent" runat="server">
            <asp:Literal ID="litHowToSetIPN" runat="server" />
        </asp:Panel>
        <ajaxToolkit:CollapsiblePanelExtender ID="cpeTexts" runat="server" TargetControlID="panelTextsContent"
            ExpandControlID="panelTextsHeader" CollapseControlID="panelTextsHeader" Collapsed="true" />
    </form>
</body>
</html>
