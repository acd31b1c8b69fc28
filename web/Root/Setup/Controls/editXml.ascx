<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Setup_Controls_editXml" %>
<asp:XmlDataSource ID="XmlDataSource1" runat="server" XPath="/*/*" EnableCaching="false" />
<telerik:RadTreeView ID="TreeView1" runat="server" DataTextField="Name" DataValueField="ID" EnableDragAndDrop="true" AllowNodeEditing="true"
    MultipleSelect="true" OnNodeDrop="RadTreeView1_NodeDrop" OnNodeEdit="RadTreeView1_NodeEdit" OnContextMenuItemClick="RadTreeView1_ContextMenuItemClick"
    OnClientContextMenuItemClicking="onClientContextMenuItemClicking">
    <ContextMenus>
        <telerik:RadTreeViewContextMenu ID="menuNode">
            <Items>
                <telerik:RadMenuItem Text="Add" Value="Add" />
                <telerik:RadMenuItem Text="Rename" Value="Rename" PostBack="false" />
                <telerik:RadMenuItem Text="Delete" Value="Delete" />
            </Items>
        </telerik:RadTreeViewContextMenu>
    </ContextMenus>
</telerik:RadTreeView>
