<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_monthList" %>
<asp:Repeater ID="rptYears" runat="server">
    <HeaderTemplate><ul class="monthList"></HeaderTemplate>
    <ItemTemplate>
        <li class="year"><span><%# Eval("Key") %></span>
            <ul class="months" style='display:<%# GetDisplay(Container.ItemIndex, (int)Eval("Key")) %>'>
            <asp:Repeater ID="rptMonths" runat="server" DataSource='<%# Eval("Value") %>'>
                <ItemTemplate>
                    <li><a class='<%# GetMonthClass(DataBinder.Eval(((RepeaterItem)Container.NamingContainer.NamingContainer).DataItem, "Key").ToString(), Eval("Key").ToString()) %>'
                        href='<%# HttpUtility.HtmlAttributeEncode(AddQueryParameters(DataBinder.Eval(((RepeaterItem)Container.NamingContainer.NamingContainer).DataItem, "Key").ToString(), Eval("Key").ToString())) %>'><%# GetMonthText((int)Eval("Key"), (int)Eval("Value")) %></a></li>
                </ItemTemplate>
            </asp:Repeater>
            </ul>
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
