/*
 * Runs a home page of web parts that signed-in users can rearrange, edit, add to or reset through
 * link buttons, and each button sets the display mode of WebPartManagerControl. The mode the user
 * ends with is read in OnPreRenderComplete, which sets the center zone chrome and shows only the
 * customization links that fit that mode. When a part is selected, OnPreRender registers client
 * script that moves the editor zone inside that part. Reset deletes the stored custom page rows
 * for the current site, then clears web part personalization. Two authorization filters and a
 * login rule decide which parts and requests are allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.Web.Preview.UI.Controls.WebParts;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using WebPartManager = System.Web.UI.WebControls.WebParts.WebPartManager;

public class _Default : BasePageWithWidgets
{
  protected Microsoft.Web.Preview.UI.Controls.WebParts.WebPartManager WebPartManager1;
  protected Widgets_HomePageTextMain HomePageTextMain1;
  protected WebParts_LatestMedia LatestMedia1;
  protected WebParts_MostViewedMedia MostViewedMedia1;
  protected WebParts_TopRatedMedia TopRatedMedia1;
  protected WebParts_RecentComments RecentComments1;
  protected Widgets_LatestBlogPosts LatestBlogPosts1;
  protected Microsoft.Web.Preview.UI.Controls.WebParts.WebPartZone CenterZone;
  protected zalnoRo.WebControls.WebParts.PropertyGridEditorPart PropertyGridEditorPart1;
  protected zalnoRo.WebControls.WebParts.EditorZone EditorZone1;
  protected Panel panelEditorZone;
  protected System.Web.UI.WebControls.WebParts.DeclarativeCatalogPart DeclarativeCatalogPart1;
  protected System.Web.UI.WebControls.WebParts.PageCatalogPart PageCatalogPart1;
  protected System.Web.UI.WebControls.WebParts.CatalogZone CatalogZone1;
  protected Panel panelCatalogZone;
  protected Literal litHomePageTextSide;
  protected Controls_helpSingleTopic HelpSingleTopic1;
  protected LinkButton btnCustomize;
  protected HtmlGenericControl liCustomize;
  protected LinkButton btnAddWidgets;
  protected HtmlGenericControl liAddWidgets;
  protected LinkButton btnEndCustomizations;
  protected HtmlGenericControl liEndCustomization;
  protected LinkButton btnReset;
  protected HtmlGenericControl liReset;
  protected Panel panelPageAdmin;

  /// <summary>
  /// Getter for Profile
  /// </summary>
  /// <returns>The Profile_ProfileCommon.</returns>
  protected ProfileCommon Profile
  {
    get
    {
      return (ProfileCommon) this.Context.Profile;
    }
  }

  /// <summary>
  /// Get for ApplicationInstance
  /// </summary>
  protected ASP.global_asax ApplicationInstance
  {
    get
    {
      return ((ASP.global_asax)(this.Context.ApplicationInstance));
    }
  }

  protected void Page_Load(object sender, EventArgs e)
  {
    // The side text is set only on the first request, and the reset confirmation text is rebuilt
    // on every request.
    if( ! this.IsPostBack ) 
    {
      // Load Config data into side-text area of middle content
      this.litHomePageTextSide.Text = SiteHelperObject.SiteObject.HomePageTextSide;
    }
    
    // restore
    btnReset.OnClientClick = String.Format("return confirm('{0}')", TH.Translate(this, "Text_SureToResetLayout"));
  }

  protected void btnCustomize_Click(Object sender, System.EventArgs e)
  {
    // Changing DisplayMode raises DisplayModeChanged, which WebPartManager1_DisplayModeChanged
    // handles.
    WebPartManagerControl.DisplayMode = WebPartManager.EditDisplayMode;
  }

  protected void btnReset_Click(object sender, EventArgs e)
  {
    // Single quotes in the site name are doubled so the filter stays one string literal: a site
    // named a'b gives SiteName = 'a''b'. A null name gives SiteName = ''.
    CustomPageManager.Instance.Delete(String.Format("SiteName = '{0}'", (SiteHelperObject.SiteName ?? String.Empty).Replace("'", "''")));

    // Cleanup cached data!
    Context.Items["CustomPage_ResetCache"] = true;

    // The stored rows are deleted and the cache flag is set before personalization is reset, so
    // later code in this request can tell that a reset happened.
    WebPartManagerControl.Personalization.ResetPersonalizationState();
  }

  protected void btnAddWidgets_Click(object sender, EventArgs e)
  {
    // When the user leaves catalog mode, WebPartManager1_DisplayModeChanged switches the page into
    // edit mode.
    WebPartManagerControl.DisplayMode = WebPartManager.CatalogDisplayMode;
  }

  protected void btnEndCustomizations_Click(object sender, EventArgs e)
  {
    WebPartManagerControl.DisplayMode = WebPartManager.BrowseDisplayMode;
  }

  protected override void OnPreRender(EventArgs e)
  {
    base.OnPreRender(e);

    // register javascript to move editor part
    if (WebPartManagerControl.SelectedWebPart != null)
    {
      // A part is selected only after the user picks its edit verb, so the editor script is added
      // only in that case.
      this.RegisterJavascriptToMoveEditorZone(WebPartManagerControl.SelectedWebPart);
    }
  }

  protected override void OnPreRenderComplete(EventArgs e)
  {
    base.OnPreRenderComplete(e);

    // center zone
    CenterZone.PartChromeType = (WebPartManagerControl.DisplayMode == WebPartManager.EditDisplayMode)
                               ? PartChromeType.TitleAndBorder
                               : PartChromeType.None;


    // Setup customization links
    this.liCustomize.Visible = WebPartManagerControl.DisplayMode == WebPartManager.BrowseDisplayMode;
    // Add widgets shows in browse and edit mode and hides in catalog mode, where the catalog is
    // already open.
    this.liAddWidgets.Visible = WebPartManagerControl.DisplayMode == WebPartManager.BrowseDisplayMode || 
      WebPartManagerControl.DisplayMode == WebPartManager.EditDisplayMode;
    this.liReset.Visible = WebPartManagerControl.DisplayMode == WebPartManager.BrowseDisplayMode;
    // End customization shows in every mode except browse, so the user always has a way back.
    this.liEndCustomization.Visible = ! (WebPartManagerControl.DisplayMode == WebPartManager.BrowseDisplayMode);

    // rss reader
    bool isRssReader = WebPartManagerControl.SelectedWebPart != null && 
      WebPartManagerControl.SelectedWebPart.WebBrowsableObject != null  &&
      WebPartManagerControl.SelectedWebPart.WebBrowsableObject.GetType().Name == "Widgets_RSSReader";

    // Only a part whose class name is exactly Widgets_RSSReader gets the Grid editor, and every
    // other part gets the PropertyGrid editor.
    if (this.PropertyGridEditorPart1 != null)
    {
      this.PropertyGridEditorPart1.RenderMode = isRssReader ? zalnoRo.WebControls.WebParts.PropertyGridEditorRenderMode.Grid :
        zalnoRo.WebControls.WebParts.PropertyGridEditorRenderMode.PropertyGrid;
    }

    // The admin panel is hidden from anyone who is not an admin, whatever the display mode.
    this.panelPageAdmin.Visible = SecurityHelper.IsCurrentUserAnAdmin();
  }

  /// <summary>
  /// Register javascript to move editor part
  /// </summary>
  private void RegisterJavascriptToMoveEditorZone(WebPart webPart)
  {
    if (webPart == null)
      throw new ArgumentNullException("webPart", "Invalid webPart.");

    StringBuilder sb = new StringBuilder();
    // Braces are doubled because AppendFormat treats single braces as format slots. The script's
    // pageLoad calls MoveEditorPart, which finds the table with id 'WebPart_' plus the selected
    // part's ID, inserts a row at index 1 of that table, and moves the editor zone into the new
    // row's cell.
    sb.AppendFormat("function MoveEditorPart()\r\n{{\r\nvar editorZone = $get('{0}');\r\nif(editorZone)\r\n{{\r\n    var selectWebPartTable = $get('WebPart_' + '{1}');\r\n    if (selectWebPartTable)\r\n    {{\r\n        var row = selectWebPartTable.insertRow(1);\r\n        var cell = row.insertCell(-1);\r\n        cell.appendChild(editorZone);\r\n    }}\r\n}}\r\n}}\r\nfunction pageLoad(sender, args)\r\n{{\r\n    MoveEditorPart();\r\n}}\r\n",
      EditorZone1.ClientID, WebPartManagerControl.SelectedWebPart.ID);

    // The key is built from the page ClientID, so this block is registered only once for the page
    // under that name.
    string scriptName = this.ClientID + "MoveEditorZone";
    ScriptManager.RegisterClientScriptBlock(this, typeof(Page), scriptName, sb.ToString(), true);
  }

  /// <summary>
  /// Setting DisplayMode inside this handler makes leaving catalog mode land in edit mode and not
  /// in the mode that was asked for.
  /// </summary>
  protected void WebPartManager1_DisplayModeChanged(object sender, WebPartDisplayModeEventArgs e)
  {
    // Enter edit mode (from catalog mode we bypass the edit mode to help user friendly)
    if (e.OldDisplayMode == WebPartManager.CatalogDisplayMode)
      WebPartManagerControl.DisplayMode = WebPartManager.EditDisplayMode;
  }

  protected void WebPartManager1_SelectedWebPartChanged(object sender, WebPartEventArgs e)
  {
    
  }

  protected void WebPartManager1_AuthorizeWebPart(object sender, WebPartAuthorizationEventArgs e)
  {
    // A null IsHidden counts as a visible site.
    bool hiddenSite = SiteHelperObject.SiteObject.IsHidden.GetValueOrDefault(false);

    // Only these two filters are decided here, and parts with any other filter keep the
    // IsAuthorized value they arrived with.
    if (e.AuthorizationFilter == "AnnouncementsFilter")
      e.IsAuthorized = ConfigHelper.Announcements.Enabled && !hiddenSite;
    if (e.AuthorizationFilter == "ClassifiedsFilter")
      e.IsAuthorized = ConfigHelper.Classifieds.Enable  && !hiddenSite;
  }

  /// <summary>
  /// Get if the current request is authorized
  /// </summary>
  /// <returns></returns>
  protected override bool IsCurrentRequestAuthorized()
  {
    // A request passes if the site does not require login, or if the request is authenticated when
    // the site does.
    return !SiteHelperObject.SiteObject.RequiresLogin() || SecurityHelper.IsCurrentRequestAuthenticated();
  }
}
