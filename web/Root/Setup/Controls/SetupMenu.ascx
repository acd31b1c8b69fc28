<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Setup_Controls_SetupMenu" %>
<asp:SiteMapDataSource ID="SiteMapDataSource1" runat="server" SiteMapProvider="SetupXmlSiteMapProvider" ShowStartingNode="false" />
<ul class="setupMenu">
    <asp:Repeater ID="rptMenu" runat="server" DataSourceID="SiteMapDataSource1">
        <ItemTemplate>
            <li runat="server" class='<%# GetCssClass((SiteMapNode)Container.DataItem) %>' visible='<%# IsNodeVisible((SiteMapNode)Container.DataItem) %>'>
                <asp:HyperLink ID="hlMenu" runat="server" NavigateUrl='<%# Eval("Url") %>' Text='<%# Eval("Title") %>' />
            </li>
        </ItemTemplate>
    </asp:Repeater>
</ul>
<asp:SiteMapDataSource ID="SiteMapDataSource2" runat="server" SiteMapProvider="SetupXmlSiteMapProvider" ShowStartingNode="false" OnInit="SiteMapDataSource2_Init" />
<ul class="setupSubMenu">
    <asp:Repeater ID="rptSubMenu" runat="server" DataSourceID="SiteMapDataSource2">
        <ItemTemplate>
            <li runat="server" class='<%# GetCssClass((SiteMapNode)Container.DataItem) %>' visible='<%# IsNodeVisible((SiteMapNode)Container.DataItem) %>'>
                <asp:HyperLink ID="hlSubMenu" runat="server" NavigateUrl='<%# Eval("Url") %>' Text='<%# Eval("Title") %>' />
            </li>
        </ItemTemplate>
    </asp:Repeater>
</ul>
