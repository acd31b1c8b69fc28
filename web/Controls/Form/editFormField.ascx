<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_editFormField" %>
<%@ Register TagPrefix="uc" TagName="viewFormField" Src="~/Controls/Form/viewFormField.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddFormFieldType" Src="~/Controls/ddFormFieldType.ascx" %>
<div id="divName" runat="server" class="formFieldName">
    <zalnoRo:TextBoxPlus ID="txtName" runat="server" Columns="40" />
    <asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" Display="Dynamic" Text="*" />
</div>
<uc:viewFormField ID="viewFormField1" runat="server" />
<asp:Panel ID="propGridHeader" runat="server" CssClass="propGridHeader">
    <asp:Image ID="imgPropGridExpand" runat="server" ImageUrl="~/Pictures/expand.png" AlternateText="" />
</asp:Panel>
<asp:Panel ID="propGridContent" runat="server" CssClass="propGrid">
    <ul>
        <li><uc:ddFormFieldType ID="ddFormFieldType1" runat="server" OnSelectedIndexChanged="ddFormFieldType1_SelectedIndexChanged" /></li>
        <li id="liRequired" runat="server"><ml:FixedCheckBox ID="cbRequired" runat="server" /></li>
        <li id="liDefaultValues" runat="server"><asp:Literal ID="litDefaultValues" runat="server" /> <zalnoRo:TextBoxPlus ID="txtDefaultValues" runat="server" Columns="30" /></li>
        <li id="liHint" runat="server"><zalnoRo:TextBoxPlus ID="txtHint" runat="server" Columns="30" /></li>
        <li id="liValidationError" runat="server"><zalnoRo:TextBoxPlus ID="txtValidationError" runat="server" Columns="30" /></li>
        <li id="liValidationRegEx" runat="server"><zalnoRo:TextBoxPlus ID="txtValidationRegEx" runat="server" Columns="30" /></li>
        <li id="liLength" runat="server">
            <zalnoRo:TextBoxPlus ID="txtLength" runat="server" Columns="4" />
            <asp:RangeValidator ID="rangeLength" runat="server" ControlToValidate="txtLength" Type="Integer" MinimumValue="1" MaximumValue="200" Display="Dynamic" Text="*" />
        </li>
    </ul>
</asp:Panel>
<ajaxToolkit:CollapsiblePanelExtender ID="cpePropGrid" runat="server" TargetControlID="propGridContent" ExpandControlID="propGridHeader"
    CollapseControlID="propGridHeader" ImageControlID="imgPropGridExpand" Collapsed="true" />
