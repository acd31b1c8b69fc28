<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Setup_Controls_editRootSiteNodes" %>
<%@ Register TagPrefix="uc" TagName="EditSiteNode" Src="~/Root/Setup/Controls/EditSiteNode.ascx" %>
<table class="editRootSiteNodes">
    <asp:Repeater ID="rptSiteNodes" runat="server">
        <ItemTemplate>
            <uc:EditSiteNode ID="editSiteNode1" runat="server" DataSource='<%# Container.DataItem %>' FillValueOnlyWhenResourceKeyEmpty="true" />
        </ItemTemplate>
    </asp:Repeater>
</table>
