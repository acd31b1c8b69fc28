<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Notifications_editNotification" %>
<%@ Register TagPrefix="uc" TagName="editMessageTemplate" Src="~/Controls/editMessageTemplate.ascx" %>
<div class="notification">
    <asp:Label ID="labName" runat="server" />
    <asp:RadioButtonList ID="rbList" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" OnSelectedIndexChanged="rbList_SelectedIndexChanged">
        <asp:ListItem Value="0">Enabled</asp:ListItem>
        <asp:ListItem Value="1">Disabled</asp:ListItem>
    </asp:RadioButtonList>
    <asp:Button ID="btnEditMessage" runat="server" Text="Edit message" OnClick="btnEditMessage_Click" CausesValidation="false" />
    <asp:HiddenField ID="hfSerial" runat="server" />
    <asp:HiddenField ID="hfIsOutbound" runat="server" />
    <asp:HiddenField ID="hfRecipient" runat="server" />
    <asp:Button ID="btnPopupTarget" runat="server" style="display:none" />
    <asp:Panel ID="panelMessage" runat="server" CssClass="popup" style="display:none">
        <h3><asp:PlaceHolder ID="phName" runat="server" /></h3>
        <uc:editMessageTemplate ID="EditMessageTemplate1" runat="server" OnCurrentObjectSaved="EditMessageTemplate_CurrentObjectSaved" />
    </asp:Panel>
    <ajaxToolkit:ModalPopupExtender ID="PopupExtender1" runat="server" TargetControlID="btnPopupTarget" PopupControlID="panelMessage" />
</div>
