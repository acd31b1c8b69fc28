<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Admin_CleanUsers" RuntimeMasterPageFile="1Column.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="cphMain" runat="server">
    <asp:GridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" DataKeyNames="UserId" AutoGenerateColumns="false"
        AllowPaging="true" PageSize="50" OnRowDataBound="GridView1_RowDataBound">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><asp:Image ID="imgType" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="ApplicationName" />
            <asp:BoundField DataField="UserName" />
            <asp:BoundField DataField="Email" />
            <asp:BoundField DataField="CreationDate" DataFormatString="{0:d}" />
            <asp:CheckBoxField DataField="IsApproved" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="btnDelete" runat="server" CausesValidation="false" OnClick="btnDelete_Click" CommandArgument='<%# Eval("ApplicationName") %>'
                        OnClientClick="return confirm('Delete this user?');" Text="Delete" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="MediaLibrarianCore.UserManager" SelectMethod="GetUsersOfAllSites" />
</asp:Content>
