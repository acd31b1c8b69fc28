<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_TopRated" MasterPageFile="~/_template/Root/Default/2Columns.master" RuntimeMasterPageFile="2Columns.master" %>
<%@ Register TagPrefix="uc" TagName="pageSize" Src="~/Controls/pageSize.ascx" %>
<%@ Register TagPrefix="uc" TagName="contextTimePeriods" Src="~/Controls/contextTimePeriods.ascx" %>
<%@ Register TagPrefix="uc" TagName="thumbnails" Src="~/Controls/thumbnails.ascx" %>
<asp:Content ContentPlaceHolderID="cphSide" runat="server">
    <asp:PlaceHolder ID="phLeft" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:PlaceHolder ID="phTop" runat="server" />
    <div class="listOptions">
        <uc:contextTimePeriods ID="TimePeriod1" runat="server" OnSelectedTimePeriodChanged="TimePeriod1_SelectedTimePeriodChanged" />
        <uc:pageSize ID="PageSize1" runat="server" OnSelectedPageSizeChanged="PageSize1_SelectedPageSizeChanged" />
    </div>
    <uc:thumbnails ID="Thumbnails1" runat="server" ShowStatistics="true" />
    <asp:PlaceHolder ID="phBottom" runat="server" />
</asp:Content>
