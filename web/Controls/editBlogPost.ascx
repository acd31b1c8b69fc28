<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_editBlogPost" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="txtHtml" Src="~/Controls/txtHtml.ascx" %>
<%@ Register TagPrefix="uc" TagName="Upload" Src="~/UserControls/UploadSingleImageWithResize.ascx" %>
<uc:InlineMessage ID="InlineMessage1" runat="server" />
<zalnoRo:TextBoxPlus ID="txtTitle" runat="server" MaxLength="200" /><asp:RequiredFieldValidator ID="rfvTitle" runat="server" ControlToValidate="txtTitle" ErrorMessage="*" />
<zalnoRo:DatePicker ID="dpPostDate" runat="server" /><ml:FixedCheckBox ID="cbDoNotPost" runat="server" Text="Don't post yet" AutoPostBack="true" CausesValidation="false" />
<uc:txtHtml ID="txtHtml1" runat="server" />
<uc:Upload ID="uploadSingleImageWithResize1" runat="server" OnImageUploaded="uploadSingleImageWithResize1_ImageUploaded" />
<zalnoRo:TextBoxPlus ID="Tags1" runat="server" />
