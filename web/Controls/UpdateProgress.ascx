<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_UpdateProgress" %>
<asp:UpdateProgress ID="UpdateProgress1" runat="server" DisplayAfter="200">
    <ProgressTemplate><asp:Image ID="imgProgress" runat="server" ImageUrl="~/Pictures/progress.gif" AlternateText="..." /></ProgressTemplate>
</asp:UpdateProgress>
