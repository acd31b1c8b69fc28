<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_editMessageTemplate" %>
<div class="editMessageTemplate">
    <label><%= MediaLibrarianCore.TH.Translate(this, "Text_Subject") %></label>
    <zalnoRo:TextBoxPlus ID="txtSubject" runat="server" Columns="60" />
    <label><%= MediaLibrarianCore.TH.Translate(this, "Text_Body") %></label>
    <zalnoRo:TextBoxPlus ID="txtBody" runat="server" TextMode="MultiLine" Rows="12" Columns="60" />
</div>
