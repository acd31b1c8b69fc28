<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_gridPaymentSchema" %>
<ml:GridViewEx ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true">
    <Columns>
        <asp:BoundField DataField="Description" HeaderText='<%$ TranslateS:CommonStrings.Description %>' SortExpression="Description" />
        <asp:BoundField DataField="PricePerPeriod" HeaderText='<%$ TranslateS:CommonStrings.Price %>' DataFormatString="{0:F2}" />
        <asp:BoundField DataField="Currency" HeaderText='<%$ TranslateS:CommonStrings.Currency %>' SortExpression="Currency" />
        <asp:BoundField DataField="Period" HeaderText='<%$ TranslateS:CommonStrings.Period %>' SortExpression="Period" />
        <asp:BoundField DataField="PeriodUnit" HeaderText='<%$ TranslateS:CommonStrings.PeriodUnit %>' SortExpression="PeriodUnit" />
    </Columns>
</ml:GridViewEx>
