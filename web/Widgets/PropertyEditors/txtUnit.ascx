<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_PropertyEditors_txtUnit" %>
<zalnoRo:TextBoxPlus ID="txtUnit" runat="server" Columns="5" MaxLength="4" /> px
<asp:RangeValidator ID="rangeUnit" runat="server" ControlToValidate="txtUnit" Type="Integer"
    MinimumValue="0" MaximumValue="9999" Display="Dynamic" Text="*" ErrorMessage="A height from 0 to 9999 pixels" />
