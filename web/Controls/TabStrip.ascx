<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_TabStrip" %>
<asp:SiteMapDataSource ID="SiteMapDataSource1" runat="server" ShowStartingNode="false" />
<ul class="tabStrip">
    <asp:Repeater ID="rptTabs" runat="server" DataSourceID="SiteMapDataSource1">
        <ItemTemplate>
            <li class='<%# GetClassName((SiteMapNode)Container.DataItem) %>' runat="server" visible='<%# IsNodeVisible((SiteMapNode)Container.DataItem) %>'>
                <asp:HyperLink ID="hlTab" runat="server" NavigateUrl='<%# Eval("Url") %>' Text='<%# Eval("Title") %>' ToolTip='<%# Eval("Description") %>' />
            </li>
        </ItemTemplate>
    </asp:Repeater>
</ul>
