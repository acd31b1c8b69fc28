<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_contextTimePeriods" %>
<asp:Repeater ID="rptTimePeriods" runat="server">
    <HeaderTemplate><span class="contextTimePeriods"></HeaderTemplate>
    <ItemTemplate>
        <asp:LinkButton ID="btnTimePeriod" runat="server" CausesValidation="false" OnClick="btnTimePeriod_Click"
            CommandArgument='<%# Container.DataItem %>'
            Text='<%# MediaLibrarianCore.Helpers.EnumHelper.GetDescription((MediaLibrarianCore.ContextTimePeriod)(int)Container.DataItem) %>' />
    </ItemTemplate>
    <FooterTemplate></span></FooterTemplate>
</asp:Repeater>
