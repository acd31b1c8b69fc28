<%@ Page Language="C#" AutoEventWireup="true" Inherits="Help_Default" %>
<%@ Register TagPrefix="uc" TagName="helpContent" Src="~/Controls/helpContent.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Help</title></head>
<body>
    <form id="form1" runat="server">
        <uc:helpContent ID="helpContent1" runat="server" />
    </form>
</body>
</html>
