<%@ Control Language="C#" AutoEventWireup="true" Inherits="usercontrols_rssBox" %>
<div class="rssBox">
    <h2 id="h2Header" runat="server"><asp:HyperLink ID="hlRss" runat="server" /></h2>
    <div id="divDescription" runat="server" class="rssDescription"><asp:Label ID="lblDescription" runat="server" /></div>
    <asp:Repeater ID="rptRSS" runat="server">
        <HeaderTemplate><ul></HeaderTemplate>
        <ItemTemplate>
            <li>
                <asp:HyperLink ID="hlItem" runat="server" NavigateUrl='<%# Eval("Link") %>' Text='<%# HttpUtility.HtmlEncode((string)Eval("Title")) %>' />
                <asp:PlaceHolder ID="phDate" runat="server" Visible='<%# DisplayDate && Eval("PubDate") != null %>'><span class="rssDate"><%# Eval("PubDate", "{0:g}") %></span></asp:PlaceHolder>
            </li>
        </ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
</div>
