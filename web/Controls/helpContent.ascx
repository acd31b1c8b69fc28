<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_helpContent" %>
<div class="help">
    <div id="divContent" runat="server" class="helpTopics">
        <asp:HyperLink ID="hlHome" runat="server" NavigateUrl='<%# Request.Path %>'><%= MediaLibrarianCore.TH.Translate(this, "Text_HelpHome") %></asp:HyperLink>
        <asp:Repeater ID="rptHelpTopics" runat="server">
            <HeaderTemplate><ul></HeaderTemplate>
            <ItemTemplate>
                <li><a href='?htid=<%# HttpUtility.UrlEncode((string)Eval("HelpTopicID")) %>' class='<%# GetBtnHelpTopicCssClass((string)Eval("HelpTopicID")) %>'><%# HttpUtility.HtmlEncode((string)Eval("Title")) %></a></li>
            </ItemTemplate>
            <FooterTemplate></ul></FooterTemplate>
        </asp:Repeater>
    </div>
    <div id="divMain" runat="server" class="helpMain">
        <h2><asp:PlaceHolder ID="phTitle" runat="server" /></h2>
        <asp:PlaceHolder ID="phContent" runat="server" />
    </div>
    <div id="divVideos" runat="server" class="helpVideos">
        <h3><asp:Literal ID="litVideos" runat="server" /></h3>
        <asp:Repeater ID="rptVideos" runat="server">
            <HeaderTemplate><ul></HeaderTemplate>
            <ItemTemplate>
                <li><a href='?htid=<%# HttpUtility.UrlEncode((string)Eval("ParentHelpTopicID")) %>&amp;vt=<%# HttpUtility.UrlEncode((string)Eval("Title")) %>' class='<%# GetBtnVideoCssClass((string)Eval("Title")) %>'><%# HttpUtility.HtmlEncode((string)Eval("Title")) %></a></li>
            </ItemTemplate>
            <FooterTemplate></ul></FooterTemplate>
        </asp:Repeater>
    </div>
</div>
