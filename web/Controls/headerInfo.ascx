<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_headerInfo" %>
<%@ Register TagPrefix="uc" TagName="txtHtmlSimple" Src="~/Controls/txtHtmlSimple.ascx" %>
<%@ Register TagPrefix="uc" TagName="previewImage" Src="~/Controls/previewImage.ascx" %>
<%@ Register TagPrefix="uc" TagName="UploadSingleImageWithResize" Src="~/Controls/UploadSingleImageWithResize.ascx" %>
<ajaxToolkit:TabContainer ID="Tabs1" runat="server">
    <ajaxToolkit:TabPanel ID="tabText" runat="server" HeaderText="Text">
        <ContentTemplate>
            <uc:txtHtmlSimple ID="txtHeaderText" runat="server" />
            <asp:CustomValidator ID="cvHeaderText" runat="server" Display="Dynamic" OnServerValidate="cvHeaderText_ServerValidate"
                ErrorMessage="The header text may have at most 1000 characters." />
        </ContentTemplate>
    </ajaxToolkit:TabPanel>
    <ajaxToolkit:TabPanel ID="tabImage" runat="server" HeaderText="Image">
        <ContentTemplate>
            <uc:previewImage ID="PreviewImage1" runat="server" />
            <asp:Image ID="imgHeader" runat="server" Visible="false" AlternateText="" />
            <asp:LinkButton ID="btnRemoveImage" runat="server" Text="Remove the image" CausesValidation="false" OnClick="btnRemoveImage_Click" />
            <uc:UploadSingleImageWithResize ID="UploadSingleImageWithResize1" runat="server" OnImageUploaded="uploadSingleImageWithResize1_ImageUploaded" />
        </ContentTemplate>
    </ajaxToolkit:TabPanel>
</ajaxToolkit:TabContainer>
