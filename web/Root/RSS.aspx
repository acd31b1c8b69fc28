<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_RSS" %>
<%@ Register TagPrefix="uc" TagName="rss" Src="~/UserControls/rss.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RSS</title></head>
<body>
    <form id="form1" runat="server">
        <uc:rss ID="rss1" runat="server" />
    </form>
</body>
</html>
