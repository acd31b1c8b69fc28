<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Subscriptions_gaugeMedia" %>
<div class="gauge"><span class="gaugeLabel"><%= MediaLibrarianCore.TH.Translate(this, "Text_NumberOfMedia") %></span>
    <zalnoRo:GaugeBar ID="GaugeBar1" runat="server" /></div>
