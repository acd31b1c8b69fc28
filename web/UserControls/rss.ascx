<%@ Control Language="C#" AutoEventWireup="true" Inherits="usercontrols_rss" %>
<div id="RssHeader1" runat="server" class="rssHeader">
    <asp:HyperLink ID="hlRss" runat="server" CssClass="rssTitle" />
    <asp:Label ID="lblDescription" runat="server" CssClass="rssDescription" />
</div>
<ul id="ulElement" runat="server" class="rssItems">
    <asp:Repeater ID="rptRSS" runat="server">
        <ItemTemplate>
            <li>
                <asp:HyperLink ID="hlItem" runat="server" OnDataBinding="rssItem_DataBinding" NavigateUrl='<%# Eval("Link") %>' Text='<%# HttpUtility.HtmlEncode((string)Eval("Title")) %>' />
                <asp:PlaceHolder ID="phDate" runat="server" Visible='<%# DisplayDate && Eval("PubDate") != null %>'><span class="rssDate"><%# Eval("PubDate", "{0:g}") %></span></asp:PlaceHolder>
            </li>
        </ItemTemplate>
    </asp:Repeater>
</ul>
