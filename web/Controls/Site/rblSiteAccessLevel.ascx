<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Site_rblSiteAccessLevel" %>
<asp:RadioButtonList ID="rblAccess" runat="server" CssClass="siteAccessLevel">
    <asp:ListItem Value="Public">Public: everybody can see the site</asp:ListItem>
    <asp:ListItem Value="Private">Private: only its members can see the site</asp:ListItem>
    <asp:ListItem Value="PublicWithRegistration">Public with registration: everybody can register and see the site</asp:ListItem>
    <asp:ListItem Value="PrivateWithRegistration">Private with registration: members you approve see the site</asp:ListItem>
</asp:RadioButtonList>
<asp:PlaceHolder ID="phAllowPublicComments" runat="server">
    <div id="divAllowPublicComments">
        <asp:CheckBox ID="cbDoNotAllowPublicComments" runat="server" Text="Only members may comment" />
    </div>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phAllowPublicCommentsScriptFunction" runat="server">
<script type="text/javascript">
    function showAllowPublicComments(list) {
        var index = $(list).find("input:checked").closest("tr").index();
        $("#divAllowPublicComments").toggle(index == 0 || index == 2);
    }
</script>
</asp:PlaceHolder>
<asp:PlaceHolder ID="phAllowPublicCommentsScript" runat="server">
<script type="text/javascript">
    $(function () {
        var list = $("#<%= rblAccess.ClientID %>");
        list.find("input").click(function () { showAllowPublicComments(list); });
        showAllowPublicComments(list);
    });
</script>
</asp:PlaceHolder>
