/*
 * Points a frame element at the recent-comments page for the current site, setting its height,
 * address and load handler just before rendering. The address carries the site name and the item
 * count as query values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

public class WebParts_RecentComments : FrameLoadedWidgetUserControl
{
    protected HtmlImage imgProgressRecentComments;
    protected HtmlGenericControl frameComments;

    #region Properties

    protected ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // The height is taken from the inherited UserControlHeight on each request.
        frameComments.Attributes["height"] = UserControlHeight.ToString();

        string requestedSiteName = SiteHelperObject.SiteName;
        // For example, site name "Main" and Number 5 give the resolved page path followed by
        // ?sn=Main&number=5.
        string frameCommentsUrl = string.Format("{0}?sn={1}&number={2}", ResolveUrl("~/ContentPages/RecentComments.aspx"), requestedSiteName, Number);
        frameComments.Attributes["src"] = frameCommentsUrl;
        // On load, toggleProgress receives the progress image's rendered client id and the frame
        // itself.
        frameComments.Attributes["onload"] = string.Format("toggleProgress('{0}',this)", imgProgressRecentComments.ClientID);
    }

    /// <summary>
    /// Supplies the configured recent-comments count as this widget's default.
    /// </summary>
    protected override int GetDefaultNumber()
    {
        return ConfigHelper.DefaultNumberOfRecentComments;
    }
}
