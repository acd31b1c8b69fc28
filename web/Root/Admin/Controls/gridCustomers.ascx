<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_gridCustomers" %>
<ml:GridViewEx ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true">
    <Columns>
        <asp:BoundField DataField="CustomerID" HeaderText='<%$ TranslateS:CommonStrings.Customer %>' SortExpression="CustomerID" />
        <asp:BoundField DataField="FirstName" HeaderText='<%$ TranslateS:CommonStrings.FirstName %>' SortExpression="FirstName" />
        <asp:BoundField DataField="LastName" HeaderText='<%$ TranslateS:CommonStrings.LastName %>' SortExpression="LastName" />
        <asp:BoundField DataField="Email" HeaderText='<%$ TranslateS:CommonStrings.Email %>' SortExpression="Email" />
        <asp:BoundField DataField="Country" HeaderText='<%$ TranslateS:CommonStrings.Country %>' SortExpression="Country" />
    </Columns>
</ml:GridViewEx>
