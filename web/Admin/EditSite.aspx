<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_EditSite" RuntimeMasterPageFile="Main.master" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="helpSingleTopic" Src="~/Controls/helpSingleTopic.ascx" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="editSite" Src="~/Controls/Site/editSite.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Controls/Menu.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <h1>Site settings <uc:helpSingleTopic ID="HelpSingleTopic1" runat="server" HelpTopicID="EditSite" /></h1>
    <asp:HiddenField ID="hfCurrentActiveTab" runat="server" />
    <uc:InlineMessage ID="labMessage" runat="server" />
    <asp:LinkButton ID="btnSaveUpper" runat="server" Text="Save" OnClick="btnSave_Click" />
    <uc:editSite ID="editSite1" runat="server" />
    <asp:LinkButton ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
</asp:Content>
<asp:Content ID="contentSide" ContentPlaceHolderID="cphSideNavigation" runat="server">
    <uc:Menu ID="Menu1" runat="server" />
</asp:Content>
