/*
 * On the first request, this page reads an integer "number" from the query string and binds the
 * latest cached media for the current site to the ThumbnailsLatest control.
 */
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using System;
using System.Web;
using System.Web.UI;

public partial class Latest : ContentPage
{
    public override bool ApplySiteTheme
    {
        get { return false; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            return;
        }

        var number = 0;
        // A missing or non-numeric value, such as "?number=abc", returns early and leaves the
        // thumbnails unbound.
        if (!int.TryParse(Request.QueryString["number"], out number))
        {
            return;
        }

        ThumbnailsLatest.DataSource = MediaManager.Instance.GetLatestMediaCached(number,SiteHelperObject.SiteName);
        ThumbnailsLatest.DataBind();
    }
}
