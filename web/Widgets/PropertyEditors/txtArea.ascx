<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_PropertyEditors_txtArea" %>
<%@ Register TagPrefix="uc" TagName="UploadSingleImageWithResize" Src="~/UserControls/UploadSingleImageWithResize.ascx" %>
<%@ Register TagPrefix="uc" TagName="PayPalButton" Src="~/Controls/Payments/PayPalButton.ascx" %>
<uc:UploadSingleImageWithResize ID="usiwrTextMain" runat="server" OnImageUploaded="usiwrTextMain_ImageUploaded" />
<uc:PayPalButton ID="PayPalButton1" runat="server" OnInsert="PayPalButton1_Insert" />
<tinymce:TextArea ID="txtArea" runat="server" Height="300px" />
