<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_jQuery_jEditable" %>
<div id="divEditableElement" runat="server"><asp:Literal ID="litContent" runat="server" /></div>
<asp:PlaceHolder ID="phEditableDescriptionScript" runat="server">
<script type="text/javascript">
    $(function () {
        $('#<%= divEditableElement.ClientID %>').editable('<%= ResolveUrl("~/" + MediaLibrarianCore.Helpers.SiteHelper.GetCurrentSiteName() + "/" + MediaLibrarian.WebCode.HttpHandlers.EditableTextHandler.URL) %>', {
            type: 'textarea', submit: 'OK', cancel: 'Cancel', tooltip: 'Click to edit',
            submitdata: { type: '<%= EditableTextType %>', id: '<%= ModelID %>' }
        });
    });
</script>
</asp:PlaceHolder>
