<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.Controls_Classifieds_CustomField" %>
<%@ Register Assembly="DatePicker" Namespace="zalnoRo.WebControls" TagPrefix="zalnoRo" %>
<%@ Register Assembly="zalnoRo.WebControls" Namespace="zalnoRo.WebControls" TagPrefix="zalnoRo" %>

<div class="divTableRow">
	<div id="Div1" class="divTableCellLeft">
		<strong><label id="label1" runat="server" style="font-weight: bold" /></strong>
	</div>
	<div id="Div2" class="divTableCellRight">
		<asp:DropDownList ID="DropDownList1" runat="server" Visible="False" />
        <asp:CheckBoxList ID="CheckBoxList1" runat="server" Visible="False" RepeatColumns="4" />
		<zalnoRo:TextBoxPlus ID="TextBox1" runat="server" Columns="40" />
		<asp:CompareValidator ID="IntegerCompareValidator1" runat="server" ControlToValidate="TextBox1" Display="Dynamic"
			ErrorMessage="CompareValidator" Font-Size="X-Small" Operator="DataTypeCheck" Type="Integer" Visible="False"></asp:CompareValidator>
		<zalnoRo:DatePicker ID="DatePicker1" runat="server" Visible="false" DateTextboxColumns="13" />
	</div>
</div>
