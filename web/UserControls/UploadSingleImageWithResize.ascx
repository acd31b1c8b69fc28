<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.UploadSingleImageWithResize" %>
<asp:FileUpload ID="FileUpload1" runat="server" />
<asp:Button ID="btnUpload" runat="server" Text="Upload" CausesValidation="false" OnClick="btnUpload_Click" />
<asp:Label ID="labError" runat="server" CssClass="error" />
