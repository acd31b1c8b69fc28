<%@ Control Language="C#" AutoEventWireup="true" Inherits="ASP.Controls_Blog_listLatestBlogPosts" %>
<asp:Repeater ID="rptLatestPosts" runat="server">
    <HeaderTemplate><ul class="latestPosts"></HeaderTemplate>
    <ItemTemplate>
        <li class='<%# GetCssClass((Guid)Eval("BlogPostID")) %>'>
            <a href='<%# ResolveUrl(String.Format(SiteHelperObject.BlogPageWithParameter, Eval("BlogPostID"))) %>' target='<%# OpenLinksInParentWindow ? "_parent" : "_self" %>'><%# HttpUtility.HtmlEncode((string)Eval("Title")) %></a>
            <span class="when"><%# Eval("PostDate", "{0:d}") %></span>
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
