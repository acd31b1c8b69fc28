<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_uploadSingleImageFile" %>
<telerik:RadUpload ID="uploadImage" runat="server" ControlObjectsVisibility="None" MaxFileInputsCount="1" />
<asp:Label ID="labMessage" runat="server" CssClass="error" />
