<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_gridForms" %>
<ml:GridViewEx ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate><asp:Label ID="litCurrent" runat="server" Text="&#9658;" CssClass="currentForm" Visible='<%# GetArrowVisible((MediaLibrarianCore.Form)Container.DataItem) %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Name">
            <ItemTemplate><%# HttpUtility.HtmlEncode(GetFormName((MediaLibrarianCore.Form)Container.DataItem)) %></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Created">
            <ItemTemplate><%# GetCreatedTime((MediaLibrarianCore.Form)Container.DataItem) %></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Video Chat">
            <ItemTemplate><%# ((MediaLibrarianCore.Form)Container.DataItem).HideVideoChat ?? false ? "" : "&#10003;" %></ItemTemplate>
        </asp:TemplateField>
    </Columns>
</ml:GridViewEx>
