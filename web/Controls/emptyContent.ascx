<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_emptyContent" %>
<div id="divNoContent" runat="server" class="noContent">
    <%= MediaLibrarianCore.TH.Translate("Controls_emptyContent", "Text_NoContent") %>
</div>
