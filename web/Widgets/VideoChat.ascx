<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_VideoChat" %>
<div class="videoChat">
    <a class="btnShowVideoChat" href="javascript:void(0)">Start a video chat</a>
    <div id="myPublisherDiv" runat="server"></div>
    <div id="divVideoChat" runat="server"></div>
</div>
