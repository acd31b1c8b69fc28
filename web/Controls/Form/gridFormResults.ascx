<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_gridFormResults" %>
<ml:GridViewEx ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
    <Columns>
        <asp:BoundField HeaderText="Form" DataField="FormName" HtmlEncode="true" />
        <asp:BoundField HeaderText="Sent" DataField="CreatedTime" DataFormatString="{0:g}" />
    </Columns>
</ml:GridViewEx>
