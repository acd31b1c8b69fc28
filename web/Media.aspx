<%@ Page Language="C#" AutoEventWireup="true" Inherits="Photos_Media" RuntimeMasterPageFile="Main.master" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="viewMedia" Src="~/Controls/viewMedia.ascx" %>
<%@ Register TagPrefix="uc" TagName="jEditable" Src="~/Controls/jQuery/jEditable.ascx" %>
<%@ Register TagPrefix="uc" TagName="thumbnails" Src="~/Controls/thumbnails.ascx" %>
<%@ Register TagPrefix="uc" TagName="listComments" Src="~/Controls/listComments.ascx" %>
<%@ Register TagPrefix="uc" TagName="comments" Src="~/Controls/comments.ascx" %>
<%@ Register TagPrefix="uc" TagName="UpdateProgress" Src="~/Controls/UpdateProgress.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <asp:HiddenField ID="hfSavedMediaID" runat="server" />
    <div class="mediaPage">
        <asp:HyperLink ID="hlBackToCategory" runat="server" CssClass="backToCategory" />
        <div id="divMediaTitle" runat="server" class="mediaTitle"><h1><asp:Literal ID="litTitle" runat="server" /></h1></div>
        <uc:jEditable ID="JEditable1" runat="server" EditableTextType="MediaDescription" EditableElementCssClass="description"
            EditableElementAdminCssClass="description editable" EditableElementEmptyCssClass="description editable empty" />
        <div class="previousNext">
            <asp:LinkButton ID="btnPrevious" runat="server" Text="&laquo; Previous" OnClick="PreviousNext_Click" CausesValidation="false" />
            <asp:LinkButton ID="btnNext" runat="server" Text="Next &raquo;" OnClick="PreviousNext_Click" CausesValidation="false" />
        </div>
        <uc:viewMedia ID="ViewMedia1" runat="server" />
        <div class="previousNext">
            <asp:LinkButton ID="btnPrevious2" runat="server" Text="&laquo; Previous" OnClick="PreviousNext_Click" CausesValidation="false" />
            <asp:LinkButton ID="btnNext2" runat="server" Text="Next &raquo;" OnClick="PreviousNext_Click" CausesValidation="false" />
        </div>
        <asp:UpdatePanel ID="upanelRate" runat="server">
            <ContentTemplate>
                Rate this <asp:Literal ID="litMediaType1" runat="server" />:
                <ajaxToolkit:Rating ID="Rating1" runat="server" MaxRating="5" OnChanged="Rating1_Changed" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="upanelComments" runat="server">
            <ContentTemplate>
                <h3>Comments on this <asp:Literal ID="litMediaType2" runat="server" /></h3>
                <uc:listComments ID="ListComments1" runat="server" OnDelete="ListComments1_Delete" />
                <asp:MultiView ID="mvLeaveComments" runat="server" ActiveViewIndex="0">
                    <asp:View ID="viewLeaveComments" runat="server">
                        <uc:comments ID="txtMediaFeedbackComments" runat="server" />
                        <asp:Button ID="btnSubmitComments" runat="server" Text="Add the comment" OnClick="btnSubmitComments_Click" />
                    </asp:View>
                    <asp:View ID="viewMustBeLoggedIn" runat="server">
                        <p>Sign in to leave a comment.</p>
                    </asp:View>
                </asp:MultiView>
            </ContentTemplate>
        </asp:UpdatePanel>
        <uc:UpdateProgress ID="UpdateProgress1" runat="server" />
        <asp:Panel ID="panelThumbnails" runat="server" CssClass="mediaThumbnails">
            <uc:thumbnails ID="Thumbnails1" runat="server" />
        </asp:Panel>
    </div>
</asp:Content>
