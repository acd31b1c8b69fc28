<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_License_LicenseExpired" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
        <h1><%= MediaLibrarianCore.TH.Translate(this, "Text_LicenseExpired") %></h1>
        <p><%= MediaLibrarianCore.TH.Translate(this, "Text_NoValidLicense") %></p>
    </form>
</body>
</html>
