<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Membership_listUsersSelective" %>
<ml:GridViewEx ID="GridView1" runat="server" DataSourceID="ObjectDataSourceMembershipUser" DataKeyNames="UserID" AutoGenerateColumns="false" AllowPaging="true">
    <Columns>
        <asp:TemplateField>
            <HeaderTemplate><asp:CheckBox ID="cbSelectAll" runat="server" AutoPostBack="true" OnCheckedChanged="cbSelectAll_CheckedChanged" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="selectedFlg" runat="server" /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="UserName" HeaderText="User name" />
        <asp:BoundField DataField="Email" HeaderText="E-mail" />
    </Columns>
</ml:GridViewEx>
<asp:ObjectDataSource ID="ObjectDataSourceMembershipUser" runat="server" TypeName="MediaLibrarianCore.UserManager" EnablePaging="true"
    SelectMethod="RetrieveSiteUsersForObjectDataSource" SelectCountMethod="GetTotalCount"
    OnObjectCreating="ObjectDataSourceMembershipUser_ObjectCreating" OnSelecting="ObjectDataSourceMembershipUser_Selecting" />
