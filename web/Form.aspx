<%@ Page Language="C#" AutoEventWireup="true" Inherits="MediaLibrarian.WebCode.Pages.Form" RuntimeMasterPageFile="Main.master" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="StyledPanel" Src="~/Controls/StyledPanel.ascx" %>
<%@ Register TagPrefix="uc" TagName="listFormFields" Src="~/Controls/Form/listFormFields.ascx" %>
<%@ Register TagPrefix="uc" TagName="VideoChat" Src="~/Widgets/VideoChat.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <h1><%= ComponentName %></h1>
    <uc:InlineMessage ID="InlineMessage1" runat="server" />
    <asp:Panel ID="panelLock" runat="server" CssClass="formLocked">This form takes no entries at the moment.</asp:Panel>
    <asp:Panel ID="panelMain" runat="server" CssClass="form">
        <uc:StyledPanel ID="boxInstructions" runat="server" />
        <uc:listFormFields ID="ListFormFields1" runat="server" />
        <zalnoRo:InvisibleCaptcha ID="Captcha1" runat="server" />
        <asp:Literal ID="litInstructionsButtom" runat="server" />
        <asp:Button ID="btnSubmit" runat="server" Text="Send" OnClick="btnSubmit_Click" />
    </asp:Panel>
    <asp:Panel ID="panelConfirm" runat="server" CssClass="formConfirmation">
        <asp:Literal ID="litConfirmationText" runat="server" />
    </asp:Panel>
    <asp:PlaceHolder ID="phVideoChat" runat="server">
        <uc:VideoChat ID="VideoChat1" runat="server" />
    </asp:PlaceHolder>
</asp:Content>
