<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_TOS" MasterPageFile="~/_template/Root/Default/1Column.master" RuntimeMasterPageFile="1Column.master" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <uc:InlineMessage ID="InlineMessage1" runat="server" />
    <div class="termsOfService"><asp:Literal ID="litContent" runat="server" /></div>
</asp:Content>
