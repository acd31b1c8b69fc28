/*
 * Shows the latest media for the current site inside an embedded frame. Before rendering, it sets
 * a translated heading, sizes the frame and points it at the Latest content page, passing the site
 * name and item count in the query string. The frame's onload handler calls a client
 * toggleProgress script with the progress image.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;

public class WebParts_LatestMedia : FrameLoadedWidgetUserControl
{
    protected Literal litLatest;
    protected HtmlImage imgProgressLatest;
    protected HtmlGenericControl frameLatest;

    #region Page Methods
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // The translated text is a format string whose {0} receives the current site's component
        // name.
        litLatest.Text = string.Format(TH.Translate(this, "Text_Latest"), MediaManager.Instance.GetComponentName(SiteHelperObject));
        frameLatest.Attributes["height"] = UserControlHeight.ToString();
        string site = SiteHelperObject.SiteName;
        string url = $"{ResolveUrl("~/ContentPages/Latest.aspx")}?sn={site}&number={Number}";
        frameLatest.Attributes["src"] = url;
        // ClientID is used because it is the id the browser actually sees; the script gets that id
        // plus the frame element itself.
        frameLatest.Attributes["onload"] = $"toggleProgress('{imgProgressLatest.ClientID}',this)";
    }
    #endregion

    #region Get default number to show
    protected override int GetDefaultNumber()
    {
        // Returns the configured default count of latest items.
        return ConfigHelper.DefaultNumberOfLatest;
    }

    #endregion
}
