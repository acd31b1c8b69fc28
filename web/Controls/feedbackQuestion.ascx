<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_feedbackQuestion" %>
<asp:Panel ID="panelMain" runat="server" CssClass="feedbackQuestion" DefaultButton="btnAsk">
    <p><%= MediaLibrarianCore.TH.Translate(this, "Text_AskUs") %></p>
    <div>
        <label for="<%= txtEmail.ClientID %>"><%= MediaLibrarianCore.TH.Translate(this, "Text_YourEmail") %></label>
        <zalnoRo:TextBoxPlus ID="txtEmail" runat="server" MaxLength="256" />
        <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" ValidationGroup="feedbackQuestion" Display="Dynamic" Text="*" />
        <asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail" ValidationGroup="feedbackQuestion" Display="Dynamic" Text="*" ValidationExpression="[^@\s]+@[^@\s]+\.[^@\s]+" />
    </div>
    <div>
        <label for="<%= txtQuestion.ClientID %>"><%= MediaLibrarianCore.TH.Translate(this, "Text_YourQuestion") %></label>
        <zalnoRo:TextBoxPlus ID="txtQuestion" runat="server" TextMode="MultiLine" Rows="6" Columns="50" />
        <asp:RequiredFieldValidator ID="rfvQuestion" runat="server" ControlToValidate="txtQuestion" ValidationGroup="feedbackQuestion" Display="Dynamic" Text="*" />
    </div>
    <asp:LinkButton ID="btnAsk" runat="server" CssClass="button" ValidationGroup="feedbackQuestion" OnClick="btnAsk_Click"><%= MediaLibrarianCore.TH.Translate(this, "Text_Send") %></asp:LinkButton>
</asp:Panel>
<asp:Panel ID="panelConfirm" runat="server" CssClass="feedbackConfirm" Visible="false">
    <%= MediaLibrarianCore.TH.Translate(this, "Text_QuestionSent") %>
</asp:Panel>
