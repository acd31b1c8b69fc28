<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_helpSingleTopic" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="wndIFrame" Src="~/Controls/WndIFrame.ascx" %>
<uc:InlineMessage ID="InlineMessage1" runat="server" />
<asp:LinkButton ID="btnHelp" runat="server" CssClass="helpButton" Text="Help" />
<uc:wndIFrame ID="wndIFrame1" runat="server" />
