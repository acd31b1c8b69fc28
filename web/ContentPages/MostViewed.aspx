<%@ Page Language="C#" AutoEventWireup="true" Inherits="MostViewed" %>
<%@ Register TagPrefix="uc" TagName="thumbnails" Src="~/Controls/thumbnails.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>MostViewed</title></head>
<body>
    <form id="form1" runat="server">
        <uc:thumbnails ID="ThumbnailsMostViewed" runat="server" ShowStatistics="true" OpenMediaLinksInParentWindow="true" />
    </form>
</body>
</html>
