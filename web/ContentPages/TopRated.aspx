<%@ Page Language="C#" AutoEventWireup="true" Inherits="TopRated" %>
<%@ Register TagPrefix="uc" TagName="thumbnails" Src="~/Controls/thumbnails.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>TopRated</title></head>
<body>
    <form id="form1" runat="server">
        <uc:thumbnails ID="ThumbnailsTopRated" runat="server" ShowStatistics="true" OpenMediaLinksInParentWindow="true" />
    </form>
</body>
</html>
