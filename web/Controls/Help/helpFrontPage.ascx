<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.HelpFrontPage" %>
<p><%= MediaLibrarianCore.TH.Translate(this, "Text_Welcome") %></p>
<asp:DataList ID="dlHelpTopics" runat="server" RepeatColumns="2" RepeatDirection="Horizontal">
    <ItemTemplate>
        <a href='?htid=<%# HttpUtility.UrlEncode((string)Eval("HelpTopicID")) %>'><%# HttpUtility.HtmlEncode((string)Eval("Title")) %></a>
    </ItemTemplate>
</asp:DataList>
