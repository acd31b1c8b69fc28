<%@ Page Language="C#" AutoEventWireup="true" Inherits="Category" RuntimeMasterPageFile="Main.master" %>
<%@ Register TagPrefix="uc" TagName="slideshow" Src="~/Controls/slideshow.ascx" %>
<%@ Register TagPrefix="uc" TagName="jEditable" Src="~/Controls/jQuery/jEditable.ascx" %>
<%@ Register TagPrefix="uc" TagName="thumbnails" Src="~/Controls/thumbnails.ascx" %>
<%@ Register TagPrefix="uc" TagName="emptyContent" Src="~/Controls/emptyContent.ascx" %>
<%@ Register TagPrefix="uc" TagName="listMediaCategories" Src="~/Controls/listMediaCategories.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <div class="mediaCategoryPage">
        <div class="mediaCategoryList"><uc:listMediaCategories ID="ListMediaCategories1" runat="server" /></div>
        <div class="mediaCategory">
            <h1><asp:Literal ID="litCategoryTitle" runat="server" /></h1>
            <div class="created"><asp:Literal ID="litCategoryCreated" runat="server" /></div>
            <uc:jEditable ID="JEditable1" runat="server" EditableTextType="MediaCategoryDescription" EditableElementCssClass="description"
                EditableElementAdminCssClass="description editable" EditableElementEmptyCssClass="description editable empty" />
            <asp:UpdatePanel ID="updatePanelSlideShow" runat="server">
                <ContentTemplate>
                    <asp:LinkButton ID="btnPreviewSlideshow" runat="server" OnClick="btnPreviewSlideshow_Click" Text="Slideshow" CausesValidation="false" />
                    <asp:LinkButton ID="btnDummy" runat="server" Style="display:none" />
                    <asp:Panel ID="popupPanel" runat="server" CssClass="slideshowPopup" Style="display:none">
                        <uc:slideshow ID="Slideshow1" runat="server" />
                        <asp:LinkButton ID="btnModalOK" runat="server" Text="Close" CausesValidation="false" />
                    </asp:Panel>
                    <ajaxToolkit:ModalPopupExtender ID="ModalPopupExtender1" runat="server" TargetControlID="btnDummy" PopupControlID="popupPanel" OkControlID="btnModalOK" />
                </ContentTemplate>
            </asp:UpdatePanel>
            <uc:thumbnails ID="Thumbnails1" runat="server" ShowStatistics="true" AllowDelete='<%# SecurityHelper.IsCurrentUserAnAdmin() %>' />
            <uc:emptyContent ID="EmptyContent1" runat="server" />
        </div>
    </div>
</asp:Content>
