<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_ddMediaCategories" %>
<asp:DropDownList ID="ddList" runat="server" DataSourceID="DataSource1" DataTextField="Name" DataValueField="MediaCategoryID" />
<asp:ObjectDataSource ID="DataSource1" runat="server" TypeName="MediaLibrarianCore.MediaCategoryManager" SelectMethod="RetrieveQuery"
    OnSelecting="DataSource1_Selecting">
    <SelectParameters>
        <asp:Parameter Name="whereClause" Type="String" />
        <asp:Parameter Name="sortClause" Type="String" DefaultValue="Name" />
    </SelectParameters>
</asp:ObjectDataSource>
