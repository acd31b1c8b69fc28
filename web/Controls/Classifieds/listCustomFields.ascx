<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Classifieds_listCustomFields" %>
<asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="MediaLibrarianCore.ClassifiedCustomFieldManager" SelectMethod="RetrieveAll"
    OnObjectCreating="ObjectDataSource1_ObjectCreating" />
<asp:Repeater ID="rptCustomFields" runat="server" DataSourceID="ObjectDataSource1">
    <HeaderTemplate><ul class="customFields"></HeaderTemplate>
    <ItemTemplate>
        <li><strong><%# HttpUtility.HtmlEncode(Eval("Name") as string) %>:</strong> <asp:Literal ID="litValue" runat="server" />
            <asp:HiddenField ID="hfCustomFieldID" runat="server" Value='<%# Eval("ClassifiedCustomFieldID") %>' /></li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
