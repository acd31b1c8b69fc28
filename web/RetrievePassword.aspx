<%@ Page Language="C#" AutoEventWireup="true" Inherits="RetrievePassword" %>
<%@ Register TagPrefix="uc" TagName="retrievePassword" Src="~/Controls/Membership/retrievePassword.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Forgot your password?</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Forgot your password?</h1>
        <uc:retrievePassword ID="retrievePassword1" runat="server" />
    </form>
</body>
</html>
