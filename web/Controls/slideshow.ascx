<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_slideshow" %>
<div class="slideshow">
    <asp:Label ID="imageTitle" runat="server" CssClass="slideTitle" />
    <asp:Image ID="Image1" runat="server" AlternateText="" />
    <div class="slideButtons">
        <asp:Button ID="prevButton" runat="server" Text="&lt;" UseSubmitBehavior="false" />
        <asp:Button ID="playButton" runat="server" Text="Play" UseSubmitBehavior="false" />
        <asp:Button ID="nextButton" runat="server" Text="&gt;" UseSubmitBehavior="false" />
    </div>
    <ajaxToolkit:SlideShowExtender ID="slideshowextend1" runat="server" TargetControlID="Image1" SlideShowServicePath="~/SlideShowWebService.asmx"
        SlideShowServiceMethod="GetSlides" ImageTitleLabelID="imageTitle" PreviousButtonID="prevButton"
        PlayButtonID="playButton" NextButtonID="nextButton" Loop="true" />
</div>
