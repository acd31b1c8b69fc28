<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Classifieds_ddClassifiedCategory" %>
<asp:XmlDataSource ID="XmlDataSource1" runat="server" XPath="//Category" EnableCaching="false" />
<asp:DropDownList ID="ddXmlCategory" runat="server" DataSourceID="XmlDataSource1" DataTextField="Name" DataValueField="ID" AppendDataBoundItems="true">
    <asp:ListItem Text="" Value="" />
</asp:DropDownList>
<asp:RequiredFieldValidator ID="rfvCategory" runat="server" ControlToValidate="ddXmlCategory" Text="*" Display="Dynamic" />
