<%@ Control Language="C#" AutoEventWireup="true" Inherits="MediaLibrarian.WebCode.HeaderInfoViewControl" %>
<%@ Register TagPrefix="uc" TagName="previewImage" Src="~/Controls/previewImage.ascx" %>
<div class="headerInfo">
    <asp:Literal ID="litHeader" runat="server" />
    <asp:PlaceHolder ID="phHeaderImage" runat="server" Visible="false"><uc:previewImage ID="PreviewImage1" runat="server" /></asp:PlaceHolder>
</div>
