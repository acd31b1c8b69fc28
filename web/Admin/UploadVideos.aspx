<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_UploadVideos" RuntimeMasterPageFile="Main.master" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="GaugesForUpload" Src="~/UserControls/GaugesForUpload.ascx" %>
<%@ Register TagPrefix="uc" TagName="mediaCategory" Src="~/Controls/mediaCategory.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Controls/Menu.ascx" %>
<%@ Register TagPrefix="uc" TagName="uploadSingleImageFile" Src="~/Controls/uploadSingleImageFile.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <uc:Menu ID="Menu1" runat="server" />
    <h1><%= MediaLibrarianCore.TH.Translate(this, "Text_Title") %></h1>
    <uc:GaugesForUpload ID="gaugesForUpload1" runat="server" />
    <uc:InlineMessage ID="InlineMessage1" runat="server" />
    <asp:UpdatePanel ID="upMediaCategory" runat="server">
        <ContentTemplate>
            <asp:Panel ID="panelMediaCategory" runat="server" CssClass="uploadCategory">
                <uc:mediaCategory ID="MediaCategory1" runat="server" />
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:Panel ID="panelVideoAttributes" runat="server">
        <ul class="editForm">
            <li><span class="label"><%= MediaLibrarianCore.TH.Translate(this, "Text_Name") %></span>
                <zalnoRo:TextBoxPlus ID="txtVideoName" runat="server" MaxLength="100" />
                <asp:RequiredFieldValidator ID="rfvVideoName" runat="server" ControlToValidate="txtVideoName" Display="Dynamic" Text="*" /></li>
            <li id="liDuration" runat="server"><span class="label"><%= MediaLibrarianCore.TH.Translate(this, "Text_Duration") %></span>
                <zalnoRo:TextBoxPlus ID="txtDurationMinutes" runat="server" Columns="3" /> :
                <zalnoRo:TextBoxPlus ID="txtDurationSeconds" runat="server" Columns="2" />
                <asp:RangeValidator ID="rvMinutes" runat="server" ControlToValidate="txtDurationMinutes" Type="Integer" MinimumValue="0" MaximumValue="10000" Display="Dynamic" Text="*" />
                <asp:RangeValidator ID="rvSeconds" runat="server" ControlToValidate="txtDurationSeconds" Type="Integer" MinimumValue="0" MaximumValue="59" Display="Dynamic" Text="*" /></li>
            <li><span class="label"><%= MediaLibrarianCore.TH.Translate(this, "Text_Description") %></span>
                <zalnoRo:TextBoxPlus ID="txtVideoDescription" runat="server" TextMode="MultiLine" Rows="3" /></li>
            <li id="liIsPublic" runat="server"><ml:FixedCheckBox ID="cbVideoIsPublic" runat="server" /> <%= MediaLibrarianCore.TH.Translate(this, "Text_IsPublic") %></li>
        </ul>
    </asp:Panel>
    <asp:Panel ID="panelThumbnail" runat="server">
        <ul class="editForm">
            <li id="liThumbnailSizes" runat="server"><span class="label"><%= MediaLibrarianCore.TH.Translate(this, "Text_ThumbnailSize") %></span>
                <asp:DropDownList ID="ddThumbnailSize" runat="server">
                    <asp:ListItem Value="105x79" Selected="True">105 x 79</asp:ListItem>
                    <asp:ListItem Value="160x120">160 x 120</asp:ListItem>
                </asp:DropDownList></li>
            <li id="liUploadThumbnail" runat="server"><span class="label"><%= MediaLibrarianCore.TH.Translate(this, "Text_Thumbnail") %></span>
                <uc:uploadSingleImageFile ID="uploadThumbnail" runat="server" /></li>
        </ul>
    </asp:Panel>
    <asp:Panel ID="panelFiles" runat="server" CssClass="uploadFiles">
        <telerik:RadUpload ID="RadUpload1" runat="server" AllowedFileExtensions=".wmv" />
        <telerik:RadProgressArea ID="RadProgressArea1" runat="server" />
        <telerik:RadProgressManager ID="RadProgressManager1" runat="server" />
    </asp:Panel>
    <asp:Button ID="btnUpload" runat="server" OnClick="btnUpload_Click" Text="Upload" />
</asp:Content>
