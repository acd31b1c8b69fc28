/*
 * On first load, binds a thumbnails control to the most viewed media for the current site, using
 * the count from the "number" query string and a start date from GetStartDate.
 */
using System;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public class MostViewed : TimeBasedContentPage {
    protected Controls_thumbnails ThumbnailsMostViewed;

    protected ProfileCommon Profile {
        get { return (ProfileCommon)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    public override bool ApplySiteTheme {
        get {
            return false;
        }
    
    }

    protected void Page_Load(object sender, EventArgs e) {
        // Postbacks skip binding.
        if (IsPostBack)
            return;

        int number = 0;
        // A missing or non-integer "number" ends the load with nothing bound.
        if (!int.TryParse(Request.QueryString["number"], out number))
            return;
        DateTime? startDate = GetStartDate();
        ThumbnailsMostViewed.DataSource = MediaLibrarianCore.MediaManager.Instance.GetMostViewedMedia(number, false, false,
            startDate, null, SiteHelperObject.SiteName);
        ThumbnailsMostViewed.DataBind();
    }
}
