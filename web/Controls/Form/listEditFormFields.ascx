<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_listEditFormFields" %>
<%@ Register TagPrefix="uc" TagName="selectFormField" Src="~/Controls/Form/selectFormField.ascx" %>
<%@ Register TagPrefix="uc" TagName="editFormField" Src="~/Controls/Form/editFormField.ascx" %>
<a id="btnAddNewField" runat="server" href="javascript:void(0)" class="button">+</a>
<asp:Panel ID="panelSelectFormField" runat="server" CssClass="popup">
    <uc:selectFormField ID="SelectFormField" runat="server" OnFormFieldSelectedEvent="selectFormField1_OnFormFieldSelected" />
</asp:Panel>
<ajaxToolkit:PopupControlExtender ID="popupAddNewField" runat="server" TargetControlID="btnAddNewField" PopupControlID="panelSelectFormField" />
<ajaxToolkit:ReorderList ID="ReorderList1" runat="server" OnItemReorder="ReorderList1_ItemReorder" OnItemDataBound="ReorderList1_ItemDataBound">
    <ItemTemplate>
        <uc:editFormField ID="editFormField1" runat="server" DataSource='<%# Container.DataItem %>' OnTypeChanged="editFormField1_TypeChanged" />
        <asp:LinkButton ID="btnDelete" runat="server" CausesValidation="false" Text="x" CommandArgument='<%# Eval("FormFieldID") %>' OnClick="btnDelete_Click" />
    </ItemTemplate>
</ajaxToolkit:ReorderList>
