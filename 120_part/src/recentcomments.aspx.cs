/*
 * Fills a repeater with the latest feedback for the current site, taking how many to show from the
 * "number" query string on first load only. While the items are bound, GetThumbnailURL picks each
 * item's image: the media's own thumbnail, a fixed icon for blog posts and classifieds, or a
 * placeholder when the media can't be retrieved.
 */
using System;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;
public class RecentComments : ContentPage, System.Web.SessionState.IRequiresSessionState
{
    protected Repeater dlRecentComments;

    #region Accessor Method
    /// <summary>
    /// Gets a strongly-typed Profile instance containing the user-specific profile of the user visiting the current page.
    /// </summary>
    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip binding, so the list is fetched only on the first request.
        if (IsPostBack)
            return;

        int Number = 0;
        // A missing or non-numeric "number" returns before binding, so no comments are listed.
        if (!Int32.TryParse(Request.QueryString["number"], out Number))
        {
            return;
        }

        dlRecentComments.DataSource = FeedbackManager.Instance.GetLatestCombinedFeedback(SiteHelperObject.SiteName,Number);                
        dlRecentComments.DataBind();
    }

    protected string GetThumbnailURL(Feedback feedback)
    {
        if (feedback == null)
            throw new ArgumentNullException("feedback");

        // Types are compared exactly, so a subclass of these feedback types reaches the
        // NotSupportedException.
        if (feedback.GetType() == typeof(MediaFeedback))
        {
            Media media = MediaManager.Instance.Retrieve(feedback.ObjectOnFeedbackID);
            // Feedback can point at media that Retrieve no longer returns, which gets the
            // placeholder image.
            if (media == null)
            {
                return @"~/Pictures/EmptyPhoto.png";
            }
            else
            {
                return URLs.ResolveMediaFilePath(media.ThumbnailFilePath, this);
            }
        }
        else if (feedback.GetType() == typeof(BlogPostFeedback))
        {
            return @"~/Pictures/Thumbnails/blog40.gif";
        }
        else if (feedback.GetType() == typeof(ClassifiedFeedback))
        {
            return @"~/Pictures/Thumbnails/classified40.gif";
        }
        else
        {
            throw new NotSupportedException("Not supported Feedback type.");
        }
    }
}
