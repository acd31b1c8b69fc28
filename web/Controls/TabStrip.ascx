<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_TabStrip" %>
<asp:SiteMapDataSource ID="smdsHome" runat="server" ShowStartingNode="true" />
<asp:SiteMapDataSource ID="smdsTabs" runat="server" ShowStartingNode="false" />
<ul class="tabs">
<asp:Repeater ID="rptHome" runat="server" DataSourceID="smdsHome">
    <ItemTemplate>
    <li runat="server" visible="<%# IsNodeVisible((SiteMapNode)Container.DataItem) %>" class="<%# GetClassName((SiteMapNode)Container.DataItem) %>"><asp:HyperLink ID="hlTab" runat="server" NavigateUrl="<%# ((SiteMapNode)Container.DataItem).Url %>" Text="<%# ((SiteMapNode)Container.DataItem).Title %>" /></li>
    </ItemTemplate>
</asp:Repeater>
<asp:Repeater ID="rptTabs" runat="server" DataSourceID="smdsTabs">
    <ItemTemplate>
    <li runat="server" visible="<%# IsNodeVisible((SiteMapNode)Container.DataItem) %>" class="<%# GetClassName((SiteMapNode)Container.DataItem) %>"><asp:HyperLink ID="hlTab" runat="server" NavigateUrl="<%# ((SiteMapNode)Container.DataItem).Url %>" Text="<%# ((SiteMapNode)Container.DataItem).Title %>" /></li>
    </ItemTemplate>
</asp:Repeater>
</ul>
