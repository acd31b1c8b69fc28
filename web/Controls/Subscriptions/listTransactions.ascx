<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Subscriptions_listTransactions" %>
<ml:GridViewEx ID="GridView1" runat="server" DataSourceID="DataSource1" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="20"
    DataKeyNames="SubscriptionTransactionID" EmptyDataText='<%$ TranslateS:Controls_Subscriptions_listTransactions.Text_NoTransactions %>'>
    <Columns>
        <asp:BoundField DataField="PaymentDate" HeaderText='<%$ TranslateS:CommonStrings.Date %>' SortExpression="PaymentDate" DataFormatString="{0:d}" />
        <asp:BoundField DataField="SubscriptionLevelID" HeaderText='<%$ TranslateS:CommonStrings.SubscriptionLevel %>' SortExpression="SubscriptionLevelID" />
        <asp:BoundField DataField="TransactionType" HeaderText='<%$ TranslateS:CommonStrings.TransactionType %>' SortExpression="TransactionType" />
        <asp:BoundField DataField="PaymentStatus" HeaderText='<%$ TranslateS:CommonStrings.PaymentStatus %>' SortExpression="PaymentStatus" />
        <asp:BoundField DataField="PaymentGross" HeaderText='<%$ TranslateS:CommonStrings.Amount %>' DataFormatString="{0:F2}" />
        <asp:BoundField DataField="Currency" HeaderText='<%$ TranslateS:CommonStrings.Currency %>' />
        <asp:BoundField DataField="SubscriptionTransactionID" HeaderText='<%$ TranslateS:CommonStrings.TransactionID %>' />
    </Columns>
</ml:GridViewEx>
<asp:ObjectDataSource ID="DataSource1" runat="server" TypeName="MediaLibrarianCore.SubscriptionTransactionManager" EnablePaging="true"
    SelectMethod="RetrieveTransactions" SelectCountMethod="GetTotalCount" SortParameterName="sortExpression"
    OnObjectCreating="DataSource1_ObjectCreating" OnSelecting="DataSource1_Selecting">
    <SelectParameters>
        <asp:Parameter Name="whereClause" Type="String" />
    </SelectParameters>
</asp:ObjectDataSource>
