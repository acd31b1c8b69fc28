<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_UploadPictures" RuntimeMasterPageFile="Main.master" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="GaugesForUpload" Src="~/UserControls/GaugesForUpload.ascx" %>
<%@ Register TagPrefix="uc" TagName="mediaCategory" Src="~/Controls/mediaCategory.ascx" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="~/Controls/Menu.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <uc:Menu ID="Menu1" runat="server" />
    <h1><%= MediaLibrarianCore.TH.Translate(this, "Text_Title") %></h1>
    <uc:GaugesForUpload ID="gaugesForUpload1" runat="server" />
    <uc:InlineMessage ID="InlineMessage1" runat="server" />
    <asp:Panel ID="panelMediaCategory" runat="server" CssClass="uploadCategory">
        <uc:mediaCategory ID="MediaCategory1" runat="server" />
    </asp:Panel>
    <ul class="editForm">
        <li><span class="label"><%= MediaLibrarianCore.TH.Translate(this, "Text_ImageSize") %></span>
            <asp:DropDownList ID="ddImageSize" runat="server">
                <asp:ListItem Value="640x480">640 x 480</asp:ListItem>
                <asp:ListItem Value="800x600" Selected="True">800 x 600</asp:ListItem>
                <asp:ListItem Value="1024x768">1024 x 768</asp:ListItem>
            </asp:DropDownList></li>
        <li id="liThumbnailSize" runat="server"><span class="label"><%= MediaLibrarianCore.TH.Translate(this, "Text_ThumbnailSize") %></span>
            <asp:DropDownList ID="ddThumbnailSize" runat="server">
                <asp:ListItem Value="105x79" Selected="True">105 x 79</asp:ListItem>
                <asp:ListItem Value="160x120">160 x 120</asp:ListItem>
            </asp:DropDownList></li>
        <li id="liSharpen" runat="server"><ml:FixedCheckBox ID="cbSharpen" runat="server" /> <%= MediaLibrarianCore.TH.Translate(this, "Text_Sharpen") %></li>
    </ul>
    <asp:Panel ID="panelFiles" runat="server" CssClass="uploadFiles">
        <p><%= MediaLibrarianCore.TH.Translate(this, "Text_ChooseFiles") %></p>
        <telerik:RadUpload ID="RadUpload1" runat="server" InitialFileInputsCount="3" MaxFileInputsCount="10" AllowedFileExtensions=".jpg,.jpeg,.gif,.png,.bmp,.zip" />
        <telerik:RadProgressArea ID="RadProgressArea1" runat="server" />
        <telerik:RadProgressManager ID="RadProgressManager1" runat="server" />
    </asp:Panel>
    <asp:Button ID="btnUpload" runat="server" OnClick="btnUpload_Click" Text="Upload" />
</asp:Content>
