<%@ Control Language="C#" AutoEventWireup="true" Inherits="_template_Footer" %>
<div class="footer">
    &copy; <asp:Literal ID="litYear" runat="server" /> <asp:Literal ID="litAuthor" runat="server" Mode="Encode" />
    <div class="footerText"><asp:Literal ID="litFooter" runat="server" /></div>
</div>
