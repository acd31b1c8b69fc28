<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Classifieds" MasterPageFile="~/_template/Root/Default/2Columns.master" RuntimeMasterPageFile="2Columns.master" %>
<%@ Register TagPrefix="uc" TagName="listClassifieds" Src="~/Controls/Classifieds/listClassifieds.ascx" %>
<asp:Content ContentPlaceHolderID="cphSide" runat="server">
    <asp:PlaceHolder ID="phLeft" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:PlaceHolder ID="phTop" runat="server" />
    <uc:listClassifieds ID="listClassifieds1" runat="server" />
    <asp:PlaceHolder ID="phBottom" runat="server" />
</asp:Content>
