<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_viewMedia" %>
<a id="aImgPhoto" runat="server" target="_blank"><asp:Image ID="imgPhoto" runat="server" AlternateText="" /></a>
<asp:Panel ID="panelMediaPlayer" runat="server" CssClass="mediaPlayer"><ml:MediaPlayer ID="MediaPlayer1" runat="server" Width="640" /></asp:Panel>
<asp:Panel ID="panelAudioPlayer" runat="server" CssClass="audioPlayer"><ml:AudioPlayer ID="AudioPlayer1" runat="server" /></asp:Panel>
