<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_HomePageTextMain" %>
<div class="homePageTextMain"><asp:Literal ID="litHomePageTextMain" runat="server" /></div>
