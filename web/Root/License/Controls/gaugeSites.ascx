<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_License_Controls_gaugeSites" %>
<div class="gaugeSites">
    <%= MediaLibrarianCore.TH.Translate(this, "Text_Sites") %>
    <zalnoRo:GaugeBar ID="GaugeBar1" runat="server" Width="200px" />
</div>
