<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_RootLevelLinks" %>
<asp:SiteMapDataSource ID="smdsLinks" runat="server" ShowStartingNode="false" />
<ul class="rootLevelLinks">
<asp:Repeater ID="rptLinks" runat="server" DataSourceID="smdsLinks">
    <ItemTemplate>
    <li runat="server" visible="<%# IsNodeVisible((SiteMapNode)Container.DataItem) %>"><asp:HyperLink ID="hlLink" runat="server" NavigateUrl="<%# ((SiteMapNode)Container.DataItem).Url %>" Text="<%# ((SiteMapNode)Container.DataItem).Title %>" /></li>
    </ItemTemplate>
</asp:Repeater>
</ul>
