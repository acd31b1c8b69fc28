/*
 * On first load, binds the thumbnails control to the site's top-rated media, capped at the
 * "number" query value and starting from the inherited start date.
 */
using System;
using System.Web.UI;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public class TopRated : TimeBasedContentPage
{
    protected Controls_thumbnails ThumbnailsTopRated;

    public override bool ApplySiteTheme
    {
        get
        {
            return false;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
            return;

        int number = 0;

        // A missing or non-numeric count leaves the thumbnails unbound; no default is used.
        if (!int.TryParse(Request.QueryString["number"], out number))
            return;

        var startDate = GetStartDate();
        ThumbnailsTopRated.DataSource = MediaRatingManager.Instance.GetTopRatedMedia(number,false,false,startDate,null,SiteHelperObject.SiteName);
        ThumbnailsTopRated.DataBind();
    }
}
