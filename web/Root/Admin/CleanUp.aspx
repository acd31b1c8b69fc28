<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Admin_CleanUp" RuntimeMasterPageFile="1Column.master" %>
<%@ Import Namespace="MediaLibrarianCore" %>
<%@ Register TagPrefix="uc" TagName="ddSubscriptionLevel" Src="~/Root/Admin/Controls/ddSubscriptionLevel.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="cphMain" runat="server">
    <asp:Panel ID="panelSearch" runat="server" DefaultButton="btnSearch" CssClass="search">
        <asp:TextBox ID="txtSearch" runat="server" />
        <uc:ddSubscriptionLevel ID="ddSubscriptionLevel1" runat="server" OnDataBound="ddSubscriptionLevel1_DataBound" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    </asp:Panel>
    <asp:GridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" DataKeyNames="SiteName" AutoGenerateColumns="false"
        AllowPaging="true" AllowSorting="true" PageSize="50" OnRowEditing="GridView1_RowEditing"
        OnRowCancelingEdit="GridView1_RowCancelingEdit" OnRowUpdating="GridView1_RowUpdating">
        <Columns>
            <asp:CommandField ShowEditButton="true" />
            <asp:BoundField DataField="SiteName" HeaderText="Site" SortExpression="SiteName" ReadOnly="true" />
            <asp:BoundField DataField="Author" HeaderText="Author" SortExpression="Author" ReadOnly="true" />
            <asp:BoundField DataField="HeaderTitle" HeaderText="Title" ReadOnly="true" />
            <asp:BoundField DataField="TemplateName" HeaderText="Template" SortExpression="TemplateName" ReadOnly="true" />
            <asp:CheckBoxField DataField="IsEntireSitePublic" HeaderText="Public" />
            <asp:CheckBoxField DataField="RequiresRegistrationOrDefault" HeaderText="Registration" />
            <asp:TemplateField HeaderText="Subscription">
                <ItemTemplate><%# HttpUtility.HtmlEncode(GetSubscriptionLevelName(((Site)Container.DataItem).SubscriptionLevelObject)) %></ItemTemplate>
                <EditItemTemplate>
                    <uc:ddSubscriptionLevel ID="ddSubscriptionLevel1" runat="server" OnDataBound="ddSubscriptionLevelGrid_DataBound" />
                    <asp:CheckBox ID="cbNoLimits" runat="server" Text="No limits" Checked='<%# ((Site)Container.DataItem).SubscriptionNoLimits.GetValueOrDefault() %>' />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Hidden">
                <ItemTemplate>
                    <asp:LinkButton ID="btnHideUnhide" runat="server" CausesValidation="false" OnClick="btnHideUnhide_Click"
                        Text='<%# ((Site)Container.DataItem).IsHidden.GetValueOrDefault() ? "Unhide" : "Hide" %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="btnDelete" runat="server" CausesValidation="false" OnClick="btnDelete_Click"
                        OnClientClick="return confirm('Delete this site with all its files?');" Text="Delete" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="MediaLibrarianCore.SiteManager" EnablePaging="true"
        SelectMethod="RetrieveSites" SelectCountMethod="GetTotalCount" SortParameterName="sortExpression"
        OnObjectCreating="ObjectDataSource1_ObjectCreating" OnSelecting="ObjectDataSource1_Selecting">
        <SelectParameters>
            <asp:Parameter Name="whereClause" Type="String" />
        </SelectParameters>
    </asp:ObjectDataSource>
</asp:Content>
