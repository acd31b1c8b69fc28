<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_listComments" %>
<asp:Repeater ID="rptFeedback" runat="server">
    <HeaderTemplate><ul class="commentsList"></HeaderTemplate>
    <ItemTemplate>
        <li class='<%# GetClassName((MediaLibrarianCore.Feedback)Container.DataItem) %>'>
            <asp:HyperLink ID="hlName" runat="server" CssClass="name" rel="nofollow" NavigateUrl='<%# GetWebsiteLink((string)Eval("Website")) %>' Text='<%# HttpUtility.HtmlEncode((string)Eval("Name")) %>' />
            <span class="when"><%# Eval("Created", "{0:g}") %></span>
            <asp:LinkButton ID="btnDeleteComments" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDeleteComments_Click"
                CommandArgument='<%# MediaLibrarianCore.Helpers.ReflectionHelper.GetID(Container.DataItem) %>' Visible='<%# SecurityHelper.IsCurrentUserAnAdmin() %>'
                OnClientClick="return confirm('Delete this comment?');" />
            <div class="comment"><%# Eval("Comments") %></div>
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
