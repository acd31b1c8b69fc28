<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_PropertyEditors_txtNumber" %>
<zalnoRo:TextBoxPlus ID="txtNumber" runat="server" Columns="8" />
<asp:CompareValidator ID="cvNumber" runat="server" ControlToValidate="txtNumber" Operator="DataTypeCheck"
    Type="Integer" Display="Dynamic" Text="*" ErrorMessage="A whole number" />
