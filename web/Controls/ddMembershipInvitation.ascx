<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_ddMembershipInvitation" %>
<asp:DropDownList ID="ddList" runat="server" DataSourceID="DataSource1" DataTextField="Name" DataValueField="MembershipInvitationID" AppendDataBoundItems="true">
    <asp:ListItem Value="" Text="" />
</asp:DropDownList>
<asp:ObjectDataSource ID="DataSource1" runat="server" TypeName="MediaLibrarianCore.MembershipInvitationManager" SelectMethod="RetrieveQuery" OnSelecting="DataSource1_Selecting">
    <SelectParameters>
        <asp:Parameter Name="whereClause" Type="String" />
    </SelectParameters>
</asp:ObjectDataSource>
