<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_comments" %>
<%@ Register TagPrefix="uc" TagName="txtEmail" Src="~/Controls/txtEmail.ascx" %>
<ul class="commentForm">
    <li><zalnoRo:TextBoxPlus ID="txtFeedbackComments" runat="server" TextMode="MultiLine" Rows="4" Columns="50" />
        <asp:RequiredFieldValidator ID="rfvFeedbackComments" runat="server" ControlToValidate="txtFeedbackComments" Text="*" Display="Dynamic" /></li>
    <li id="liName" runat="server">Name: <zalnoRo:TextBoxPlus ID="txtName" runat="server" />
        <asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" Text="*" Display="Dynamic" /></li>
    <li>Website: <zalnoRo:TextBoxPlus ID="txtWebsite" runat="server" /></li>
    <li><asp:CheckBox ID="cbSubscribe" runat="server" Text="Mail me the next comments" AutoPostBack="true" CausesValidation="false" /></li>
    <li id="liEmail" runat="server">E-mail: <uc:txtEmail ID="txtEmail1" runat="server" /></li>
</ul>
