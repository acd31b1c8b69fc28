<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_editPaymentSchema" %>
<%@ Register TagPrefix="uc" TagName="ddPaymentPeriodUnit" Src="~/Root/Admin/Controls/ddPaymentPeriodUnit.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddCurrency" Src="~/Controls/ddCurrency.ascx" %>
<div class="form">
    <p>
        <label><%= MediaLibrarianCore.TH.Translate(this, "Label_Period") %></label>
        <zalnoRo:TextBoxPlus ID="txtPeriod" runat="server" Columns="4" />
        <uc:ddPaymentPeriodUnit ID="ddPaymentPeriodUnit" runat="server" />
        <asp:RequiredFieldValidator ID="rfvPeriod" runat="server" ControlToValidate="txtPeriod" Display="Dynamic" ErrorMessage="*" />
        <asp:CustomValidator ID="cbPeriod" runat="server" ControlToValidate="txtPeriod" Display="Dynamic" ErrorMessage="*" OnServerValidate="cbPeriod_ServerValidate" />
    </p>
    <p>
        <label><%= MediaLibrarianCore.TH.Translate(this, "Label_PricePerPeriod") %></label>
        <zalnoRo:TextBoxPlus ID="txtPricePerPeriod" runat="server" Columns="8" />
        <uc:ddCurrency ID="ddCurrency" runat="server" />
        <asp:RequiredFieldValidator ID="rfvPricePerPeriod" runat="server" ControlToValidate="txtPricePerPeriod" Display="Dynamic" ErrorMessage="*" />
        <asp:CompareValidator ID="cbPricePerPeriod" runat="server" ControlToValidate="txtPricePerPeriod" Operator="DataTypeCheck" Type="Currency" Display="Dynamic" ErrorMessage="*" />
    </p>
    <p>
        <label><%= MediaLibrarianCore.TH.Translate(this, "Label_Description") %></label>
        <zalnoRo:TextBoxPlus ID="txtDescription" runat="server" Columns="40" />
    </p>
</div>
