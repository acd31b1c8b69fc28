<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_thumbnails" %>
<asp:PlaceHolder ID="phReorderInstructions" runat="server"><p class="reorderInstructions"><%= MediaLibrarianCore.TH.Translate(this, "Text_ReorderInstructions") %></p></asp:PlaceHolder>
<asp:Repeater ID="rptThumbnails" runat="server">
    <HeaderTemplate><ul class="thumbnails" id="<%= ClientID %>_list"></HeaderTemplate>
    <ItemTemplate>
        <li class="thumbnail" data-mediaid='<%# Eval("MediaID") %>'>
            <a href='<%# ResolveUrl(GetMediaURL((Guid)Eval("MediaID"), (string)Eval("SiteName"))) %>' target='<%# OpenMediaLinksInParentWindow ? "_parent" : "_self" %>' title='<%# Server.HtmlEncode((string)Eval("Title") ?? "") %>'>
                <img src='<%# MediaLibrarianCore.Helpers.URLs.ResolveMediaFilePath((string)Eval("ThumbnailFilePath"), this) %>' alt='<%# Server.HtmlEncode((string)Eval("Title") ?? "") %>' />
            </a>
            <asp:PlaceHolder ID="phStatistics" runat="server" Visible='<%# ShowStatistics %>'>
                <span class="views"><%# MediaLibrarianCore.TH.Translate(this, "Text_Views") + " " + ResolveNumberOfViews((int?)Eval("Views")) %></span>
                <span class="comments"><%# MediaLibrarianCore.TH.Translate(this, "Text_Comments") + " " + ResolveNumberOfComments(((MediaLibrarianCore.Media)Container.DataItem).MediaFeedbackList) %></span>
                <asp:PlaceHolder ID="phRating" runat="server" Visible='<%# ((MediaLibrarianCore.Media)Container.DataItem).AverageRating.HasValue %>'><span class="rating"><%# MediaLibrarianCore.TH.Translate(this, "Text_Rating") + " " + String.Format("{0:0.#}", ((MediaLibrarianCore.Media)Container.DataItem).AverageRating) %></span></asp:PlaceHolder>
                <asp:PlaceHolder ID="phDuration" runat="server" Visible='<%# ShowDuration((MediaLibrarianCore.Media)Container.DataItem) %>'><span class="duration"><%# ResolveDuration((MediaLibrarianCore.Media)Container.DataItem) %></span></asp:PlaceHolder>
            </asp:PlaceHolder>
            <asp:LinkButton ID="btnDelete" runat="server" CssClass="delete" Visible='<%# AllowDelete %>' CausesValidation="false"
                CommandArgument='<%# Eval("MediaID") %>' OnClick="btnDelete_Click" Text='<%# MediaLibrarianCore.TH.Translate(this, "Text_Delete") %>'
                OnClientClick='<%# "return confirm(\"" + MediaLibrarianCore.TH.Translate(this, "Text_ConfirmDelete") + "\");" %>' />
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<asp:PlaceHolder ID="phDragSortScript" runat="server">
<script type="text/javascript">
    $(function () { $('#<%= ClientID %>_list').dragsort({ dragSelector: 'li' }); });
</script>
</asp:PlaceHolder>
