<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_editForm" %>
<%@ Register TagPrefix="uc" TagName="ddForms" Src="~/Controls/Form/ddForms.ascx" %>
<%@ Register TagPrefix="uc" TagName="listEditFormFields" Src="~/Controls/Form/listEditFormFields.ascx" %>
<%@ Register TagPrefix="uc" TagName="txtEmail" Src="~/Controls/txtEmail.ascx" %>
<ul class="editForm">
    <li><uc:ddForms ID="ddForms1" runat="server" OnSelectedIndexChanged="ddForms1_SelectedIndexChanged" /></li>
    <li><zalnoRo:TextBoxPlus ID="txtName" runat="server" Columns="40" /></li>
    <li><zalnoRo:TextBoxPlus ID="txtDescription" runat="server" Columns="40" /></li>
    <li><tinymce:TextArea ID="txtInstructions" runat="server" Height="100px" /></li>
    <li><uc:listEditFormFields ID="ListEditFormFields1" runat="server" /></li>
    <li><tinymce:TextArea ID="txtInstructionsBottom" runat="server" Height="60px" /></li>
    <li><zalnoRo:TextBoxPlus ID="txtSubmitButton" runat="server" Columns="20" /></li>
    <li><tinymce:TextArea ID="txtConfirmation" runat="server" Height="60px" /></li>
    <li><uc:txtEmail ID="txtEmail1" runat="server" /></li>
    <li><ml:FixedCheckBox ID="cbStoreResults" runat="server" /></li>
    <li><ml:FixedCheckBox ID="cbIsLocked" runat="server" /></li>
    <li id="liVideoChat" runat="server"><ml:FixedCheckBox ID="cbEnableVideoChat" runat="server" /></li>
</ul>
