<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_feedbackLink" %>
<asp:HyperLink ID="hlFeedback" runat="server" CssClass="feedbackLink"><%= MediaLibrarianCore.TH.Translate(this, "Text_Feedback") %></asp:HyperLink>
