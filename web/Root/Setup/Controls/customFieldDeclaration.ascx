<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.CustomFieldDeclaration" %>
<%@ Register TagPrefix="uc" TagName="ddCompareOperator" Src="~/Root/Setup/Controls/ddCompareOperator.ascx" %>
<ul class="customFieldDeclaration">
    <li>Name: <zalnoRo:TextBoxPlus ID="txtName" runat="server" Columns="30" />
        <asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" Text="*" Display="Dynamic" /></li>
    <li><asp:RadioButtonList ID="rblIsMultipleSelect" runat="server" AutoPostBack="true" RepeatDirection="Horizontal">
            <asp:ListItem Text="Several values can be chosen" Value="true" Selected="True" />
            <asp:ListItem Text="One value" Value="false" />
        </asp:RadioButtonList></li>
    <li>Values to choose from, one a line: <zalnoRo:TextBoxPlus ID="txtDefaultValues" runat="server" Columns="30" TextMode="MultiLine" Rows="3" />
        <asp:CustomValidator ID="cvDefaultValues" runat="server" ControlToValidate="txtDefaultValues" Text="*" Display="Dynamic" OnServerValidate="cvDefaultValues_ServerValidate" />
        <asp:Label ID="labDateInfo" runat="server" Text="Dates, or %NOW% for the day of the ad, or %ADD_DAYS:n% for n days later." /></li>
    <li>Searches compare by: <uc:ddCompareOperator ID="ddCompareOperator1" runat="server" /></li>
</ul>
