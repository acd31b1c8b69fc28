<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_siteMapLinks" %>
<asp:SiteMapDataSource ID="SiteMapDataSource1" runat="server" StartingNodeUrl="~/Root/Admin/Default.aspx" ShowStartingNode="false" />
<ul class="siteMapLinks">
    <asp:Repeater ID="rptLinks" runat="server" DataSourceID="SiteMapDataSource1">
        <ItemTemplate>
            <li class='<%# GetClassName((SiteMapNode)Container.DataItem) %>'>
                <asp:HyperLink ID="hlLink" runat="server" NavigateUrl='<%# Eval("Url") %>' Text='<%# Eval("Title") %>' OnDataBinding="HyperLink_DataBinding" />
                <span class="description"><%# Eval("Description") %></span>
            </li>
        </ItemTemplate>
    </asp:Repeater>
</ul>
