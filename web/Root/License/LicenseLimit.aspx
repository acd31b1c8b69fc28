<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_License_LicenseLimit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
        <h1><%= MediaLibrarianCore.TH.Translate(this, "Text_LicenseLimit") %></h1>
        <asp:PlaceHolder ID="phRejectionReason" runat="server">
            <p><asp:Literal ID="litExplanation" runat="server" /></p>
        </asp:PlaceHolder>
    </form>
</body>
</html>
