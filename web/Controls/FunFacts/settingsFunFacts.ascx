<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_FunFacts_settingsFunFacts" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<uc:InlineMessage ID="InlineMessage1" runat="server" />
<asp:RadioButtonList ID="rblDisplayDates" runat="server">
    <asp:ListItem Value="show">Show the date of each fun fact</asp:ListItem>
    <asp:ListItem Value="hide">Hide the dates</asp:ListItem>
</asp:RadioButtonList>
<asp:LinkButton ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
