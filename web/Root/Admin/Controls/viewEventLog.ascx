<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_viewEventLog" %>
<%@ Register TagPrefix="uc" TagName="ddEvenLogType" Src="~/Admin/Controls/ddEvenLogType.ascx" %>
<div class="viewEventLog">
    <div class="toolbar">
        <uc:ddEvenLogType ID="ddEvenLogType1" runat="server" OnSelectedIndexChanged="ddEvenLogType1_SelectedIndexChanged" />
        <zalnoRo:TextBoxPlus ID="txtSearch" runat="server" />
        <asp:Button ID="btnSearch" runat="server" OnClick="btnSearch_Click" Text="Search" />
        <asp:Button ID="btnReset" runat="server" OnClick="btnReset_Click" Text="Reset" />
        <asp:Button ID="btnDeleteAll" runat="server" OnClick="btnDeleteAll_Click" Text='<%# MediaLibrarianCore.TH.Translate("Root_Admin_Controls_viewEventLog", "Text_DeleteAll") %>'
            OnClientClick='<%# "return confirm(\"" + MediaLibrarianCore.TH.Translate("Root_Admin_Controls_viewEventLog", "Text_ConfirmDeleteAll") + "\");" %>' />
    </div>
    <ml:GridViewEx ID="GridView1" runat="server" DataSourceID="DataSource1" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
        DataKeyNames="EventLogID" OnRowDataBound="GridView_RowDataBound">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:Image ID="imgType" runat="server" AlternateText='<%# Eval("Type") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Created" />
            <asp:BoundField DataField="Source" />
            <asp:BoundField DataField="Event" />
            <asp:BoundField DataField="UserName" />
            <asp:BoundField DataField="Description" />
        </Columns>
    </ml:GridViewEx>
    <asp:ObjectDataSource ID="DataSource1" runat="server" TypeName="MediaLibrarianCore.EventLogManager" EnablePaging="true"
        SelectMethod="RetrievePageForObjectDataSource" SelectCountMethod="GetTotalCount" SortParameterName="sortExpression"
        OnObjectCreating="DataSource1_ObjectCreating" OnSelecting="DataSource1_Selecting">
        <SelectParameters>
            <asp:Parameter Name="whereExpression" Type="String" />
        </SelectParameters>
    </asp:ObjectDataSource>
</div>
