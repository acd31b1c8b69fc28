<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="HomePageTextMain" Src="~/Widgets/HomePageTextMain.ascx" %>
<%@ Register TagPrefix="uc" TagName="Calendar" Src="~/Widgets/Calendar.ascx" %>
<%@ Register TagPrefix="uc" TagName="TimeFrame" Src="~/TestPages/Widgets/TimeFrameWidget.ascx" %>
<%-- Test page: a site home page with web parts, as the site's home page lays them out; "admin=1"
     makes the request a site administrator's. --%>
<script runat="server">
protected override void OnPreInit(EventArgs e)
{
    if (Request.QueryString["admin"] == "1")
        Context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity("admin"), new[] { "Administrators" });
    base.OnPreInit(e);
}
protected void btnEdit_Click(object sender, EventArgs e) { WebPartManager1.DisplayMode = System.Web.UI.WebControls.WebParts.WebPartManager.EditDisplayMode; }
protected void btnCatalog_Click(object sender, EventArgs e) { WebPartManager1.DisplayMode = System.Web.UI.WebControls.WebParts.WebPartManager.CatalogDisplayMode; }
protected void btnBrowse_Click(object sender, EventArgs e) { WebPartManager1.DisplayMode = System.Web.UI.WebControls.WebParts.WebPartManager.BrowseDisplayMode; }
protected void btnReset_Click(object sender, EventArgs e) { WebPartManager1.Personalization.ResetPersonalizationState(); }
protected void WebPartManager1_AuthorizeWebPart(object sender, WebPartAuthorizationEventArgs e)
{
    if (e.AuthorizationFilter == "HiddenFilter")
        e.IsAuthorized = false;
}
protected void WebPartManager1_SelectedWebPartChanged(object sender, WebPartEventArgs e)
{
    Response.Write("[selected " + (e.WebPart == null ? "none" : e.WebPart.ID) + "]");
}
</script>
<html><body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<preview:WebPartManager ID="WebPartManager1" runat="server" OnAuthorizeWebPart="WebPartManager1_AuthorizeWebPart"
    OnSelectedWebPartChanged="WebPartManager1_SelectedWebPartChanged" />
<asp:LinkButton ID="btnEdit" runat="server" OnClick="btnEdit_Click" Text="Customize" />
<asp:LinkButton ID="btnCatalog" runat="server" OnClick="btnCatalog_Click" Text="Add widgets" />
<asp:LinkButton ID="btnBrowse" runat="server" OnClick="btnBrowse_Click" Text="Done" />
<asp:LinkButton ID="btnReset" runat="server" OnClick="btnReset_Click" Text="Reset" />
<preview:WebPartZone ID="CenterZone" runat="server" PartChromeType="TitleAndBorder">
    <ZoneTemplate>
        <uc:HomePageTextMain ID="HomePageTextMain1" runat="server" title="Welcome" />
        <uc:TimeFrame ID="TimeFrame1" runat="server" title="Latest" />
        <uc:TimeFrame ID="Hidden1" runat="server" title="Hidden" authorizationFilter="HiddenFilter" />
    </ZoneTemplate>
</preview:WebPartZone>
<asp:CatalogZone ID="CatalogZone1" runat="server">
    <ZoneTemplate>
        <asp:DeclarativeCatalogPart ID="DeclarativeCatalogPart1" runat="server" Title="Widgets">
            <WebPartsTemplate>
                <uc:Calendar ID="Calendar1" runat="server" title="Calendar" />
                <uc:TimeFrame ID="TimeFrame2" runat="server" title="Top rated" />
                <uc:TimeFrame ID="Hidden2" runat="server" title="Hidden entry" authorizationFilter="HiddenFilter" />
            </WebPartsTemplate>
        </asp:DeclarativeCatalogPart>
        <asp:PageCatalogPart ID="PageCatalogPart1" runat="server" Title="Closed widgets" />
    </ZoneTemplate>
</asp:CatalogZone>
<asp:Panel ID="panelEditorZone" runat="server">
    <zalnoRo:EditorZone ID="EditorZone1" runat="server">
        <ZoneTemplate>
            <zalnoRo:PropertyGridEditorPart ID="PropertyGridEditorPart1" runat="server" />
        </ZoneTemplate>
    </zalnoRo:EditorZone>
</asp:Panel>
</form></body></html>
