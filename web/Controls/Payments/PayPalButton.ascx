<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Payments_PayPalButton" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="txtEmail" Src="~/Controls/txtEmail.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddCurrency" Src="~/Controls/ddCurrency.ascx" %>
<a id="btnPayment" runat="server" href="javascript:void(0)" class="paypalButton"><%= MediaLibrarianCore.TH.Translate(this, "Text_InsertPayPalButton") %></a>
<asp:Panel ID="panelPaymentOptions" runat="server" CssClass="popupPaymentOptions">
    <ajaxToolkit:TabContainer ID="TabContainer1" runat="server">
        <ajaxToolkit:TabPanel ID="TabPanel1" runat="server" HeaderText='<%$ TranslateS:Controls_Payments_PayPalButton.Text_CreateButton %>'>
            <ContentTemplate>
                <p>
                    <label><%= MediaLibrarianCore.TH.Translate(this, "Label_ItemName") %></label>
                    <zalnoRo:TextBoxPlus ID="txtItemName" runat="server" MaxLength="127" />
                    <asp:RequiredFieldValidator ID="rfvItemName" runat="server" ControlToValidate="txtItemName" Display="Dynamic" ErrorMessage="*" />
                </p>
                <p>
                    <label><%= MediaLibrarianCore.TH.Translate(this, "Label_Price") %></label>
                    <zalnoRo:TextBoxPlus ID="txtPrice" runat="server" Columns="8" />
                    <uc:ddCurrency ID="ddCurrency" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvPrice" runat="server" ControlToValidate="txtPrice" Display="Dynamic" ErrorMessage="*" />
                    <asp:CompareValidator ID="cbPrice" runat="server" ControlToValidate="txtPrice" Operator="DataTypeCheck" Type="Currency" Display="Dynamic" ErrorMessage="*" />
                </p>
                <p>
                    <label><%= MediaLibrarianCore.TH.Translate(this, "Label_PayPalEmail") %></label>
                    <uc:txtEmail ID="txtEmail" runat="server" />
                </p>
                <p onclick="document.getElementById('<%= imgPayPalBtn.ClientID %>').src = resolvePayPalImageURL(document.getElementById('<%= cbCCImages.ClientID %>').checked, document.getElementById('<%= rblType.ClientID %>_0').checked);">
                    <asp:RadioButtonList ID="rblType" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="BuyNow" Selected="True" Text='<%$ TranslateS:Controls_Payments_PayPalButton.Text_BuyNow %>' />
                        <asp:ListItem Value="PayNow" Text='<%$ TranslateS:Controls_Payments_PayPalButton.Text_PayNow %>' />
                    </asp:RadioButtonList>
                    <ml:FixedCheckBox ID="cbCCImages" runat="server" Text='<%$ TranslateS:Controls_Payments_PayPalButton.Text_ShowCreditCards %>' />
                    <img id="imgPayPalBtn" runat="server" alt="PayPal" />
                </p>
                <asp:LinkButton ID="btnInsert" runat="server" OnClick="btnInsert_OnClick" Text='<%$ TranslateS:Controls_Payments_PayPalButton.Text_Insert %>' />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="TabPanel2" runat="server" HeaderText='<%$ TranslateS:Controls_Payments_PayPalButton.Text_PasteCode %>'>
            <ContentTemplate>
                <uc:InlineMessage ID="InlineMessage1" runat="server" />
                <zalnoRo:TextBoxPlus ID="txtPayPalCode" runat="server" TextMode="MultiLine" Rows="8" Columns="50" />
                <asp:RequiredFieldValidator ID="rfvPayPalCode" runat="server" ControlToValidate="txtPayPalCode" Display="Dynamic" ErrorMessage="*" />
                <asp:LinkButton ID="btnInsertCode" runat="server" OnClick="btnInsert_OnClick" Text='<%$ TranslateS:Controls_Payments_PayPalButton.Text_Insert %>' />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
    </ajaxToolkit:TabContainer>
</asp:Panel>
<ajaxToolkit:PopupControlExtender ID="popupPaymentOptions" runat="server" TargetControlID="btnPayment" PopupControlID="panelPaymentOptions" />
