<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Setup_Controls_uploadFavicon" %>
<div class="uploadFavicon">
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <asp:Button ID="btnUpload" runat="server" Text="Upload" CausesValidation="false" OnClick="btnUpload_Click" />
    <asp:Label ID="labError" runat="server" CssClass="error" EnableViewState="false" />
    <div id="divNewFav" runat="server">
        <asp:Image ID="imgFav" runat="server" AlternateText="favicon.ico" />
    </div>
</div>
