<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Latest" MasterPageFile="~/_template/Root/Default/2Columns.master" RuntimeMasterPageFile="2Columns.master" %>
<asp:Content ContentPlaceHolderID="cphSide" runat="server">
    <asp:PlaceHolder ID="phLeft" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:PlaceHolder ID="phTop" runat="server" />
    <asp:PlaceHolder ID="phBottom" runat="server" />
</asp:Content>
