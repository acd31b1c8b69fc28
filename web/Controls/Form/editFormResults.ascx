<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_editFormResults" %>
<%@ Register TagPrefix="uc" TagName="txtHtml" Src="~/Controls/txtHtml.ascx" %>
<div class="editFormResults">
    <div class="row"><asp:Literal ID="litFormName" runat="server" /></div>
    <div class="row"><asp:Literal ID="litCreatedTime" runat="server" /></div>
    <uc:txtHtml ID="txtHtml1" runat="server" />
</div>
