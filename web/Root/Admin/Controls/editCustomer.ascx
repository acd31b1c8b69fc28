<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_editCustomer" %>
<%@ Register TagPrefix="uc" TagName="txtEmail" Src="~/Controls/txtEmail.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddCountry" Src="~/Controls/ddCountry.ascx" %>
<div class="form">
    <p>
        <label><%= MediaLibrarianCore.TH.Translate(this, "Label_Name") %></label>
        <zalnoRo:TextBoxPlus ID="txtFirstName" runat="server" Columns="20" />
        <zalnoRo:TextBoxPlus ID="txtLastName" runat="server" Columns="20" />
    </p>
    <p>
        <label><%= MediaLibrarianCore.TH.Translate(this, "Label_Email") %></label>
        <uc:txtEmail ID="txtEmail1" runat="server" />
    </p>
    <p>
        <label><%= MediaLibrarianCore.TH.Translate(this, "Label_Address") %></label>
        <zalnoRo:TextBoxPlus ID="txtStreet" runat="server" Columns="40" />
        <zalnoRo:TextBoxPlus ID="txtCity" runat="server" Columns="20" />
        <zalnoRo:TextBoxPlus ID="txtState" runat="server" Columns="10" />
        <zalnoRo:TextBoxPlus ID="txtZip" runat="server" Columns="10" />
        <uc:ddCountry ID="ddCountry" runat="server" />
    </p>
    <p>
        <ml:FixedCheckBox ID="cbAddressConfirmed" runat="server" Text='<%$ TranslateS:Root_Admin_Controls_editCustomer.Label_AddressConfirmed %>' />
    </p>
</div>
