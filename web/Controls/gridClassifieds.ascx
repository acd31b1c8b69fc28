<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_gridClassifieds" %>
<ml:GridViewEx ID="GridView1" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:TemplateField HeaderText="Title">
            <ItemTemplate><%# HttpUtility.HtmlEncode(((MediaLibrarianCore.Classified)Container.DataItem).Title) %></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField HeaderText="Posted" DataField="CreatedTime" DataFormatString="{0:d}" />
        <asp:BoundField HeaderText="Expires" DataField="ExpirationDate" DataFormatString="{0:d}" />
        <asp:BoundField HeaderText="Views" DataField="Views" />
        <asp:TemplateField HeaderText="Comments">
            <ItemTemplate><%# ((MediaLibrarianCore.Classified)Container.DataItem).ClassifiedFeedbackList.Count %></ItemTemplate>
        </asp:TemplateField>
    </Columns>
</ml:GridViewEx>
