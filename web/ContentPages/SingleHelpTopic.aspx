<%@ Page Language="C#" AutoEventWireup="true" Inherits="ContentPages_SingleHelpTopic" %>
<%@ Register TagPrefix="uc" TagName="helpContent" Src="~/Controls/helpContent.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Help</title></head>
<body>
    <form id="form1" runat="server">
        <uc:helpContent ID="HelpContent1" runat="server" HideHelpContentTable="true" />
    </form>
</body>
</html>
