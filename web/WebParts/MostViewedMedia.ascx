<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebParts_MostViewedMedia" %>
<%@ Register TagPrefix="uc" TagName="ddContextTimePeriod" Src="~/Controls/ddContextTimePeriod.ascx" %>
<h3 class="widgetTitle"><asp:Literal ID="litMostViewed" runat="server" /></h3>
<uc:ddContextTimePeriod ID="ddMostViewedTimePeriod1" runat="server" />
<img id="imgProgressMostViewed" runat="server" src="~/Pictures/progress.gif" alt="..." class="frameProgress" />
<iframe id="frameMostViewed" runat="server" class="widgetFrame" frameborder="0" scrolling="no" width="100%"></iframe>
