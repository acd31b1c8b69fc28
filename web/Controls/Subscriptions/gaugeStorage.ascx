<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Subscriptions_gaugeStorage" %>
<div class="gauge"><span class="gaugeLabel"><%= MediaLibrarianCore.TH.Translate(this, "Text_StorageInMB") %></span>
    <zalnoRo:GaugeBar ID="GaugeBar1" runat="server" /></div>
