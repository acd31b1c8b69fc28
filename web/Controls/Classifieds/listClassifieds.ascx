<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Classifieds_listClassifieds" %>
<%@ Register TagPrefix="uc" TagName="ddClassifiedCategory" Src="~/Controls/Classifieds/ddClassifiedCategory.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddCountry" Src="~/Controls/ddCountry.ascx" %>
<%@ Register TagPrefix="uc" TagName="listEditCustomFields" Src="~/Controls/Classifieds/listEditCustomFields.ascx" %>
<%@ Register TagPrefix="uc" TagName="pageSize" Src="~/Controls/pageSize.ascx" %>
<asp:Panel ID="panelSearch" runat="server" DefaultButton="btnSearch" CssClass="classifiedsSearch">
    <zalnoRo:TextBoxPlus ID="txtSearch" runat="server" Columns="30" />
    <asp:Button ID="btnSearch" runat="server" Text="Search" ValidationGroup="SearchClassifiedsVG" OnClick="btnSearch_Click" />
    <asp:Button ID="btnReset" runat="server" Text="Show all" CausesValidation="false" OnClick="btnReset_Click" />
    <ml:FixedCheckBox ID="cbShowMine" runat="server" AutoPostBack="true" OnCheckedChanged="cbShowMine_CheckedChanged" />
    <ml:FixedCheckBox ID="cbOnlyWithPicture" runat="server" Text="Only with a picture" AutoPostBack="true" OnCheckedChanged="cbOnlyWithPicture_CheckedChanged" />
    <asp:Panel ID="panelSearchHeader" runat="server" CssClass="collapsibleHeader">
        <asp:ImageButton ID="imgExpandSearch" runat="server" ImageUrl="~/Pictures/expand.png" AlternateText="+" CausesValidation="false" /> More search options
    </asp:Panel>
    <asp:Panel ID="panelSearchContent" runat="server">
        <ul>
            <li>Category: <uc:ddClassifiedCategory ID="ddClassifiedCategory" runat="server" IsRequired="false" /></li>
            <li id="liCompensationMin" runat="server"><asp:Literal ID="litCompensationMin" runat="server" />
                <zalnoRo:TextBoxPlus ID="txtCompensationMin" runat="server" Columns="8" />
                <asp:CompareValidator ID="cbCompensationMin" runat="server" ControlToValidate="txtCompensationMin" Operator="DataTypeCheck" Type="Integer" Text="*" Display="Dynamic" ValidationGroup="SearchClassifiedsVG" /></li>
            <li id="liCompensationMax" runat="server"><asp:Literal ID="litCompensationMax" runat="server" />
                <zalnoRo:TextBoxPlus ID="txtCompensationMax" runat="server" Columns="8" />
                <asp:CompareValidator ID="cbCompensationMax" runat="server" ControlToValidate="txtCompensationMax" Operator="DataTypeCheck" Type="Integer" Text="*" Display="Dynamic" ValidationGroup="SearchClassifiedsVG" />
                <asp:CompareValidator ID="cbCompensationMax2" runat="server" ControlToValidate="txtCompensationMax" ControlToCompare="txtCompensationMin" Operator="GreaterThanEqual" Type="Integer" Text="*" Display="Dynamic" ValidationGroup="SearchClassifiedsVG" /></li>
            <li>Country: <uc:ddCountry ID="ddCountry" runat="server" DoNotPreselectCountryFromConfig="true" /></li>
            <li>State: <zalnoRo:TextBoxPlus ID="txtState" runat="server" /></li>
            <li>City: <zalnoRo:TextBoxPlus ID="txtCity" runat="server" /></li>
        </ul>
        <uc:listEditCustomFields ID="ListEditCustomFields1" runat="server" />
    </asp:Panel>
    <ajaxToolkit:CollapsiblePanelExtender ID="cpeSearch" runat="server" TargetControlID="panelSearchContent" ExpandControlID="panelSearchHeader"
        CollapseControlID="panelSearchHeader" ImageControlID="imgExpandSearch" Collapsed="true" />
</asp:Panel>
<span id="spanSortButtons" runat="server" class="sortButtons">Sort by:
    <asp:LinkButton ID="btnSortByRecentlyCreated" runat="server" Text="Newest" CommandArgument="CreatedTime DESC" CausesValidation="false" OnClick="btnSort_Click" />
    <asp:LinkButton ID="btnSortByRecentlyUpdated" runat="server" Text="Recently changed" CommandArgument="UpdatedTime DESC" CausesValidation="false" OnClick="btnSort_Click" />
    <asp:LinkButton ID="btnSortByMostViewed" runat="server" Text="Most viewed" CommandArgument="Views DESC" CausesValidation="false" OnClick="btnSort_Click" />
    <asp:LinkButton ID="btnSortByCompensation" runat="server" Text="Price" CommandArgument="Compensation" CausesValidation="false" OnClick="btnSort_Click" />
</span>
<uc:pageSize ID="PageSize1" runat="server" OnSelectedPageSizeChanged="PageSize1_SelectedPageSizeChanged" />
<asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="ClassifiedsRuntimeManager" SelectMethod="RetrievePage" SelectCountMethod="Count"
    EnablePaging="true" OnObjectCreating="DataSource1_ObjectCreating" OnSelecting="DataSource1_Selecting">
    <SelectParameters>
        <asp:Parameter Name="whereClause" Type="String" />
        <asp:Parameter Name="sortClause" Type="String" />
    </SelectParameters>
</asp:ObjectDataSource>
<ml:GridViewEx ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" AutoGenerateColumns="false" AllowPaging="true"
    OnDataBinding="GridView1_DataBinding" OnRowDataBound="GridView1_RowDataBound">
    <Columns>
        <asp:TemplateField HeaderText="Title">
            <ItemTemplate><asp:HyperLink ID="hlClassified" runat="server" Text='<%# HttpUtility.HtmlEncode(GetTitle((MediaLibrarianCore.Classified)Container.DataItem)) %>'
                NavigateUrl='<%# string.Format(new MediaLibrarianCore.Helpers.SiteHelper(Eval("SiteName") as string).ClassifiedWithParameter, Eval("ClassifiedID")) %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField HeaderText="Site" DataField="SiteName" />
        <asp:TemplateField HeaderText="Compensation">
            <ItemTemplate><%# GetCompensation((MediaLibrarianCore.Classified)Container.DataItem) %></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Comments">
            <ItemTemplate><%# GetComments((MediaLibrarianCore.Classified)Container.DataItem) %></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Views">
            <ItemTemplate><%# GetViews((MediaLibrarianCore.Classified)Container.DataItem) %></ItemTemplate>
        </asp:TemplateField>
    </Columns>
</ml:GridViewEx>
