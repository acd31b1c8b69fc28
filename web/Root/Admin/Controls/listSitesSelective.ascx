<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_listSitesSelective" %>
<asp:GridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" DataKeyNames="SiteName" AutoGenerateColumns="false" AllowPaging="true" PageSize="20">
    <Columns>
        <asp:TemplateField>
            <HeaderTemplate><asp:CheckBox ID="cbSelectAll" runat="server" AutoPostBack="true" OnCheckedChanged="cbSelectAll_CheckedChanged" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="selectedFlg" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="SiteName" HeaderText="Site" />
        <asp:BoundField DataField="Created" HeaderText="Created" DataFormatString="{0:d}" />
    </Columns>
</asp:GridView>
<asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="MediaLibrarianCore.SiteManager" EnablePaging="true"
    SelectMethod="RetrievePageForObjectDataSource" SelectCountMethod="GetTotalCount" OnSelecting="ObjectDataSource1_Selecting" />
