<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_comments" %>
<%@ Register TagPrefix="uc" TagName="txtEmail" Src="~/Controls/txtEmail.ascx" %>
<ul class="commentForm">
    <li id="liName" runat="server"><label>Name</label>
        <zalnoRo:TextBoxPlus ID="txtName" runat="server" MaxLength="100" />
        <asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" Display="Dynamic" ErrorMessage="*" /></li>
    <li><label>Website</label> <zalnoRo:TextBoxPlus ID="txtWebsite" runat="server" MaxLength="256" /></li>
    <li><label>Comments</label>
        <zalnoRo:TextBoxPlus ID="txtFeedbackComments" runat="server" TextMode="MultiLine" Rows="5" Columns="50" />
        <asp:RequiredFieldValidator ID="rfvFeedbackComments" runat="server" ControlToValidate="txtFeedbackComments" Display="Dynamic" ErrorMessage="*" /></li>
    <li><ml:FixedCheckBox ID="cbSubscribe" runat="server" Text="E-mail me the new comments" AutoPostBack="true" CausesValidation="false" /></li>
    <li id="liEmail" runat="server"><label>E-mail</label> <uc:txtEmail ID="txtEmail1" runat="server" /></li>
</ul>
