<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_listMediaCategories" %>
<asp:Repeater ID="rptMediaCategoriesYears" runat="server">
    <HeaderTemplate><ul class="mediaCategoryYears"></HeaderTemplate>
    <ItemTemplate>
        <li><a href='?year=<%# Container.DataItem %>'><%# Container.DataItem %></a>
            <asp:Repeater ID="rptMediaCategories" runat="server" DataSource='<%# GetMediaCategoriesForYear((int)Container.DataItem) %>'>
                <HeaderTemplate><ul class="mediaCategories" style='display:<%# GetDisplay(((RepeaterItem)Container.Parent.Parent).ItemIndex, (int)((RepeaterItem)Container.Parent.Parent).DataItem) %>'></HeaderTemplate>
                <ItemTemplate>
                    <li id="liElement" runat="server"><asp:HiddenField ID="hfCategoryID" runat="server" Value='<%# Eval("MediaCategoryID") %>' />
                        <a href='?MediaCategoryID=<%# Eval("MediaCategoryID") %>'><%# Server.HtmlEncode((string)Eval("Name") ?? "") %></a></li>
                </ItemTemplate>
                <FooterTemplate></ul></FooterTemplate>
            </asp:Repeater>
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
