<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Setup_Controls_editCustomFields" %>
<%@ Register TagPrefix="uc" TagName="customFieldDeclaration" Src="~/Root/Setup/Controls/customFieldDeclaration.ascx" %>
<asp:HiddenField ID="hfCurrentIndex" runat="server" />
<div class="accordion">
    <h3>Text 1</h3>
    <div>
        <ml:FixedCheckBox ID="cbEnable1" runat="server" Text="Use this field" AutoPostBack="true" CausesValidation="false" />
        <uc:customFieldDeclaration ID="customField1" runat="server" FieldType="Char1" />
    </div>
    <h3>Text 2</h3>
    <div>
        <ml:FixedCheckBox ID="cbEnable2" runat="server" Text="Use this field" AutoPostBack="true" CausesValidation="false" />
        <uc:customFieldDeclaration ID="customField2" runat="server" FieldType="Char2" />
    </div>
    <h3>Text 3</h3>
    <div>
        <ml:FixedCheckBox ID="cbEnable3" runat="server" Text="Use this field" AutoPostBack="true" CausesValidation="false" />
        <uc:customFieldDeclaration ID="customField3" runat="server" FieldType="Char3" />
    </div>
    <h3>Text 4</h3>
    <div>
        <ml:FixedCheckBox ID="cbEnable4" runat="server" Text="Use this field" AutoPostBack="true" CausesValidation="false" />
        <uc:customFieldDeclaration ID="customField4" runat="server" FieldType="Char4" />
    </div>
    <h3>Text 5</h3>
    <div>
        <ml:FixedCheckBox ID="cbEnable5" runat="server" Text="Use this field" AutoPostBack="true" CausesValidation="false" />
        <uc:customFieldDeclaration ID="customField5" runat="server" FieldType="Char5" />
    </div>
    <h3>Date 1</h3>
    <div>
        <ml:FixedCheckBox ID="cbEnable6" runat="server" Text="Use this field" AutoPostBack="true" CausesValidation="false" />
        <uc:customFieldDeclaration ID="customField6" runat="server" FieldType="Datetime1" />
    </div>
    <h3>Date 2</h3>
    <div>
        <ml:FixedCheckBox ID="cbEnable7" runat="server" Text="Use this field" AutoPostBack="true" CausesValidation="false" />
        <uc:customFieldDeclaration ID="customField7" runat="server" FieldType="Datetime2" />
    </div>
    <h3>Number 1</h3>
    <div>
        <ml:FixedCheckBox ID="cbEnable8" runat="server" Text="Use this field" AutoPostBack="true" CausesValidation="false" />
        <uc:customFieldDeclaration ID="customField8" runat="server" FieldType="Int1" />
    </div>
    <h3>Number 2</h3>
    <div>
        <ml:FixedCheckBox ID="cbEnable9" runat="server" Text="Use this field" AutoPostBack="true" CausesValidation="false" />
        <uc:customFieldDeclaration ID="customField9" runat="server" FieldType="Int2" />
    </div>
</div>
