<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Blog_viewBlogPost" %>
<%@ Register TagPrefix="uc" TagName="listComments" Src="~/Controls/listComments.ascx" %>
<%@ Register TagPrefix="uc" TagName="comments" Src="~/Controls/comments.ascx" %>
<%@ Register TagPrefix="uc" TagName="UpdateProgress" Src="~/Controls/UpdateProgress.ascx" %>
<%@ Register TagPrefix="uc" TagName="litMustBeLoggedIn" Src="~/Controls/Common/litMustBeLoggedIn.ascx" %>
<div class="blogPost">
    <h2><asp:HyperLink ID="hlBlogTitle" runat="server" /></h2>
    <div class="postInfo"><asp:Literal ID="litBy" runat="server" />, <asp:Literal ID="litPosted" runat="server" /></div>
    <div class="postText"><asp:Literal ID="litDescription" runat="server" /></div>
    <asp:Repeater ID="rptTags" runat="server">
        <HeaderTemplate><div class="postTags"></HeaderTemplate>
        <ItemTemplate><a href='<%# "?tag=" + HttpUtility.UrlEncode((string)Container.DataItem) %>'><%# HttpUtility.HtmlEncode((string)Container.DataItem) %></a> </ItemTemplate>
        <FooterTemplate></div></FooterTemplate>
    </asp:Repeater>
    <asp:HyperLink ID="hlComments" runat="server" CssClass="commentsLink" />
    <asp:Panel ID="panelComments" runat="server" CssClass="comments">
        <a name="comments"></a>
        <asp:UpdatePanel ID="upanelComments" runat="server">
            <ContentTemplate>
                <uc:listComments ID="ListComments1" runat="server" OnDelete="ListComments1_Delete" />
                <asp:MultiView ID="mvLeaveComments" runat="server" ActiveViewIndex="0">
                    <asp:View ID="viewLeaveComments" runat="server">
                        <uc:comments ID="txtFeedbackComments" runat="server" ValidationGroup="BlogPostComments" />
                        <asp:Button ID="btnSubmitComments" runat="server" Text="Post the comment" ValidationGroup="BlogPostComments" OnClick="btnSubmitComments_Click" />
                    </asp:View>
                    <asp:View ID="viewMustBeLoggedIn" runat="server">
                        <uc:litMustBeLoggedIn ID="litMustBeLoggedIn1" runat="server" />
                    </asp:View>
                </asp:MultiView>
                <uc:UpdateProgress ID="UpdateProgress1" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </asp:Panel>
</div>
