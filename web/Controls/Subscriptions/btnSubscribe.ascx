<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls.btnSubscribe" %>
<div class="btnSubscribe">
    <span class="priceAndPeriod"><asp:Literal ID="litPriceAndPeriod" runat="server" /></span>
    <asp:Literal ID="litContent" runat="server" />
</div>
