<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_pageSize" %>
<span class="pageSize">
    <asp:Repeater ID="rptPageSizes" runat="server">
        <ItemTemplate><asp:LinkButton ID="btnPageSize" runat="server" CausesValidation="false" CommandArgument='<%# Container.DataItem %>'
            Text='<%# Container.DataItem %>' OnClick="btnPageSize_Click" /></ItemTemplate>
    </asp:Repeater>
</span>
