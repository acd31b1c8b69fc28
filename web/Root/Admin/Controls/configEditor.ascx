<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_configEditor" %>
<%@ Register TagPrefix="uc" TagName="ConfigEditorValueControl" Src="~/Root/Admin/Controls/ConfigEditorValueControl.ascx" %>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="configEditor"
    OnRowEditing="GridView1_RowEditing" OnRowCancelingEdit="GridView1_RowCancelingEdit" OnRowUpdating="GridView1_RowUpdating">
    <Columns>
        <asp:TemplateField HeaderText="Key">
            <ItemTemplate><asp:Literal ID="litKey" runat="server" Text='<%# Eval("Key") %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Value">
            <ItemTemplate><asp:Literal ID="litValue" runat="server" Mode="Encode" Text='<%# Eval("Value") %>' /></ItemTemplate>
            <EditItemTemplate><uc:ConfigEditorValueControl ID="configEditorValueControl1" runat="server" Key='<%# Eval("Key") %>' Value='<%# Eval("Value") %>' /></EditItemTemplate>
        </asp:TemplateField>
        <asp:CommandField ShowEditButton="true" CausesValidation="false" />
    </Columns>
</asp:GridView>
