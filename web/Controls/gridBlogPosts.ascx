<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_gridBlogPosts" %>
<ml:GridViewEx ID="GridView1" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:TemplateField HeaderText="Title" SortExpression="Title">
            <ItemTemplate><%# HttpUtility.HtmlEncode((string)Eval("Title")) %></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="PostDate" HeaderText="Posted" DataFormatString="{0:g}" SortExpression="PostDate" />
        <asp:TemplateField HeaderText="Tags">
            <ItemTemplate><%# HttpUtility.HtmlEncode(MediaLibrarianCore.TagManager.Instance.GetString(((MediaLibrarianCore.BlogPost)Container.DataItem).TagList)) %></ItemTemplate>
        </asp:TemplateField>
    </Columns>
</ml:GridViewEx>
