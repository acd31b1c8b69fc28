<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_listComments" %>
<asp:Repeater ID="rptFeedback" runat="server">
    <HeaderTemplate><ul class="comments"></HeaderTemplate>
    <ItemTemplate>
        <li class='<%# GetClassName(Container.DataItem as MediaLibrarianCore.Feedback) %>'>
            <p><%# Eval("Comments") %></p>
            <span class="commentBy"><asp:HyperLink ID="hlWebsite" runat="server" NavigateUrl='<%# GetWebsiteLink(Eval("Website") as string) %>' Text='<%# HttpUtility.HtmlEncode(Eval("Name") as string) %>' />,
                <%# Eval("CreatedTime") %></span>
            <asp:LinkButton ID="btnDeleteComments" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDeleteComments_Click"
                CommandArgument='<%# MediaLibrarianCore.Helpers.ReflectionHelper.GetID(Container.DataItem) %>' Visible='<%# SecurityHelper.IsCurrentUserAnAdmin() %>' />
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
