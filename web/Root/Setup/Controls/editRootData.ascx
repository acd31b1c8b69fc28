<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Setup_Controls_editRootData" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="txtHtmlContent" Src="~/UserControls/txtHtmlContent.ascx" %>
<%@ Register TagPrefix="uc" TagName="UploadSingleImageWithResize" Src="~/UserControls/UploadSingleImageWithResize.ascx" %>
<uc:InlineMessage ID="InlineMessage1" runat="server" />
<asp:Repeater ID="rptEdits" runat="server">
    <ItemTemplate>
        <fieldset class="editRootData">
            <legend><%# HttpUtility.HtmlEncode(GetFileName((string)Container.DataItem)) %></legend>
            <asp:HiddenField ID="hfFilePath" runat="server" Value='<%# Container.DataItem %>' />
            <uc:txtHtmlContent ID="txtHtmlContent1" runat="server" Text='<%# GetFileContent((string)Container.DataItem) %>' />
            <uc:UploadSingleImageWithResize ID="uploadSingleImageWithResize1" runat="server" DestinationFolderName="RootContent" OnImageUploaded="uploadSingleImageWithResize1_ImageUploaded" />
        </fieldset>
    </ItemTemplate>
</asp:Repeater>
<asp:LinkButton ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
