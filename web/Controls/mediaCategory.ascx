<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_mediaCategory" %>
<%@ Register TagPrefix="uc" TagName="ddMediaCategories" Src="~/Controls/ddMediaCategories.ascx" %>
<%@ Register TagPrefix="uc" TagName="editMediaCategory" Src="~/Controls/editMediaCategory.ascx" %>
<asp:RadioButtonList ID="rblNewExistingCategory" runat="server" AutoPostBack="true" RepeatDirection="Horizontal">
    <asp:ListItem Value="existing" Selected="True">Existing category</asp:ListItem>
    <asp:ListItem Value="new">New category</asp:ListItem>
</asp:RadioButtonList>
<uc:ddMediaCategories ID="ddMediaCategories1" runat="server" />
<uc:editMediaCategory ID="EditMediaCategory1" runat="server" />
