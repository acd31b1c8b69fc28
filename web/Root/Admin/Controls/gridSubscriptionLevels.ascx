<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_gridSubscriptionLevels" %>
<ml:GridViewEx ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true">
    <Columns>
        <asp:BoundField DataField="Name" HeaderText='<%$ TranslateS:CommonStrings.Name %>' SortExpression="Name" />
        <asp:BoundField DataField="Description" HeaderText='<%$ TranslateS:CommonStrings.Description %>' />
        <asp:TemplateField HeaderText='<%$ TranslateS:Root_Admin_Controls_gridSubscriptionLevels.Text_NumberOfMedia %>'>
            <ItemTemplate><%# GetNumberOrUnlimited((int?)Eval("NumberOfMedia")) %></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText='<%$ TranslateS:Root_Admin_Controls_gridSubscriptionLevels.Text_Quota %>'>
            <ItemTemplate><%# GetNumberOrUnlimitedQuota((int?)Eval("QuotaInMB")) %></ItemTemplate>
        </asp:TemplateField>
        <asp:CheckBoxField DataField="IsDefault" HeaderText='<%$ TranslateS:Root_Admin_Controls_gridSubscriptionLevels.Text_Default %>' ReadOnly="true" />
        <asp:TemplateField HeaderText='<%$ TranslateS:CommonStrings.Free %>'>
            <ItemTemplate>
                <asp:CheckBox ID="cbFree" runat="server" AutoPostBack="true" OnCheckedChanged="cbFree_Changed" Checked='<%# (bool?)Eval("IsFree") == true %>' />
            </ItemTemplate>
        </asp:TemplateField>
        <asp:CheckBoxField DataField="IsRetired" HeaderText='<%$ TranslateS:Root_Admin_Controls_gridSubscriptionLevels.Text_Retired %>' ReadOnly="true" />
    </Columns>
</ml:GridViewEx>
