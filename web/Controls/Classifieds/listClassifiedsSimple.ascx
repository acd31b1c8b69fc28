<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Classifieds_listClassifiedsSimple" %>
<asp:Repeater ID="rptClassifieds" runat="server">
    <HeaderTemplate><ul class="classifiedsSimple"></HeaderTemplate>
    <ItemTemplate>
        <li><asp:HyperLink ID="hlClassified" runat="server" Text='<%# HttpUtility.HtmlEncode(Eval("Title") as string) %>'
                NavigateUrl='<%# string.Format(new MediaLibrarianCore.Helpers.SiteHelper(Eval("SiteName") as string).ClassifiedWithParameter, Eval("ClassifiedID")) %>' /><%# GetCompensation((MediaLibrarianCore.Classified)Container.DataItem) %>
            <span class="comments"><%# GetComments((MediaLibrarianCore.Classified)Container.DataItem) %></span></li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
