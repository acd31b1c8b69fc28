<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Contact" MasterPageFile="~/_template/Root/Default/2Columns.master" RuntimeMasterPageFile="2Columns.master" %>
<%@ Register TagPrefix="uc" TagName="feedbackQuestion" Src="~/Controls/feedbackQuestion.ascx" %>
<asp:Content ContentPlaceHolderID="cphSide" runat="server">
    <asp:PlaceHolder ID="phLeft" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:PlaceHolder ID="phContent" runat="server" />
    <uc:feedbackQuestion ID="feedbackQuestion1" runat="server" />
</asp:Content>
