<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Profile_profileLocation" %>
<%@ Register TagPrefix="uc" TagName="ddCountry" Src="~/Controls/ddCountry.ascx" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<uc:InlineMessage ID="InlineMessage1" runat="server" Type="Info" />
<ul>
    <li>Country: <uc:ddCountry ID="ddCountry1" runat="server" /></li>
    <li>City: <zalnoRo:TextBoxPlus ID="txtCity" runat="server" MaxLength="100" /></li>
</ul>
<asp:LinkButton ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
