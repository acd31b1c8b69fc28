<%@ Page Language="C#" AutoEventWireup="true" Inherits="ContentPages_LatestBlogPosts" %>
<%@ Register TagPrefix="uc" TagName="listLatestBlogPosts" Src="~/Controls/Blog/listLatestBlogPosts.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Latest posts</title></head>
<body class="frameContent">
    <form id="form1" runat="server">
        <uc:listLatestBlogPosts ID="ListLatestBlogPosts1" runat="server" OpenLinksInParentWindow="true" />
    </form>
</body>
</html>
