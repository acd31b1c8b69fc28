<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Classifieds_listEditCustomFields" %>
<%@ Register TagPrefix="uc" TagName="CustomField" Src="~/Controls/Classifieds/CustomField.ascx" %>
<asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="MediaLibrarianCore.ClassifiedCustomFieldManager" SelectMethod="RetrieveAll"
    OnObjectCreating="ObjectDataSource1_ObjectCreating" />
<div class="divTable">
    <asp:Repeater ID="rptCustomFields" runat="server" DataSourceID="ObjectDataSource1">
        <ItemTemplate>
            <uc:CustomField ID="CustomFieldControl" runat="server" DataSource='<%# (MediaLibrarianCore.ClassifiedCustomField)Container.DataItem %>' />
        </ItemTemplate>
    </asp:Repeater>
</div>
