<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Blog_listBlogPosts" %>
<%@ Register TagPrefix="uc" TagName="viewBlogPost" Src="~/Controls/Blog/viewBlogPost.ascx" %>
<%@ Register TagPrefix="uc" TagName="emptyContent" Src="~/Controls/emptyContent.ascx" %>
<asp:Repeater ID="rptBlogPosts" runat="server">
    <ItemTemplate>
        <uc:viewBlogPost ID="viewBlogPost1" runat="server" DisplayComments="false"
            ShowPreviewOnly='<%# SiteHelperObject.SiteObject.Blog_ShowPostPreviews.GetValueOrDefault() %>'
            DataSource='<%# (MediaLibrarianCore.BlogPost)Container.DataItem %>' />
    </ItemTemplate>
</asp:Repeater>
<uc:emptyContent ID="EmptyContent1" runat="server" />
