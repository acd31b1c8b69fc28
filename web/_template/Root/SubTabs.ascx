<%@ Control Language="C#" AutoEventWireup="true" Inherits="_template_Root_SubTabs" %>
<asp:SiteMapDataSource ID="smdsSubTabs" runat="server" ShowStartingNode="false" StartingNodeOffset="1" />
<asp:Repeater ID="rptSubTabs" runat="server" DataSourceID="smdsSubTabs" Visible="<%# SiteMap.CurrentNode != null && SiteMap.CurrentNode.ParentNode != null %>">
    <HeaderTemplate><ul class="subTabs"></HeaderTemplate>
    <ItemTemplate>
    <li class="<%# GetClassName((SiteMapNode)Container.DataItem) %>"><asp:HyperLink ID="hlSubTab" runat="server" NavigateUrl="<%# ((SiteMapNode)Container.DataItem).Url %>" Text="<%# ((SiteMapNode)Container.DataItem).Title %>" ToolTip="<%# ((SiteMapNode)Container.DataItem).Description %>" OnDataBinding="HyperLink_DataBinding" /></li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
