<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebParts_TopRatedMedia" %>
<%@ Register TagPrefix="uc" TagName="ddContextTimePeriod" Src="~/Controls/ddContextTimePeriod.ascx" %>
<h3 class="widgetTitle"><asp:Literal ID="litTopRated" runat="server" /></h3>
<uc:ddContextTimePeriod ID="ddTopRatedTimePeriod1" runat="server" />
<img id="imgProgressTopRated" runat="server" src="~/Pictures/progress.gif" alt="..." class="frameProgress" />
<iframe id="frameTopRated" runat="server" class="widgetFrame" frameborder="0" scrolling="no" width="100%"></iframe>
