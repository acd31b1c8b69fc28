/*
 * Renders a list of Media items through a repeater and offers protected helpers that turn view
 * counts, comment lists, durations and site names into display values and media page links.
 * Callers set DataSource and the flags, then bind; OnDataBinding hands the list to the repeater
 * before child controls bind. At pre-render, AllowReorder decides whether the drag-sort scripts
 * and reorder instructions appear. A delete click loads the media named by the button's command
 * argument, deletes it with its files and raises MediaDeleted for subscribers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using System.Drawing;
using System.Web.UI.WebControls;

public partial class Controls_thumbnails : System.Web.UI.UserControl
{
    /// <summary>
    /// Static key into each instance's Events list, so one key object serves every control while
    /// handlers stay per instance.
    /// </summary>
    private static readonly object mediaDeletedKey = new object();
    public event EventHandler MediaDeleted
    {
        add { Events.AddHandler(mediaDeletedKey, value); }
        remove { Events.RemoveHandler(mediaDeletedKey, value); }
    }
    protected virtual void OnMediaDeleted(EventArgs e)
    {
        // The lookup yields null when nobody has subscribed, in which case raising the event does
        // nothing.
        EventHandler handler = Events[mediaDeletedKey] as EventHandler;
        if (handler != null)
        {
            handler(this, e);
        }
    }

    private IList<Media> _dataSource;
    public IList<Media> DataSource
    {
        get { return this._dataSource; }
        set { this._dataSource = value; }
    }

    private bool _showStatistics;
    public bool ShowStatistics
    {
        get { return this._showStatistics; }
        set { this._showStatistics = value; }
    }

    private bool _allowDelete;
    public bool AllowDelete
    {
        get { return this._allowDelete; }
        set { this._allowDelete = value; }
    }
    private bool _openMediaLinksInParentWindow;
    public bool OpenMediaLinksInParentWindow
    {
        get { return this._openMediaLinksInParentWindow; }
        set { this._openMediaLinksInParentWindow = value; }
    }
    public bool AllowReorder { get; set; }

    protected override void OnDataBinding(EventArgs e)
    {
        // Assigned before base.OnDataBinding so the repeater already has its source when child
        // controls bind.
        this.rptThumbnails.DataSource = this.DataSource;
        base.OnDataBinding(e);
    }

    /// <summary>
    /// Reads the pixel width from the thumbnail file on local disk and falls back to 105 when that
    /// file does not exist.
    /// </summary>
    private int GetThumbnailWidth(Media mediaObject)
    {
        if (mediaObject == null)
        {
            throw new ArgumentNullException("Invalid mediaObject to get thumbnail width for.");
        }

        // default thumbnail width
        int thumbnailWidth = 105;

        // attempt to add dynamic sizing and alignment of items
        //  - we can't get the thumbnail width unless it exists
        //  - NOTE: do NOT call a HEAD request because:
        //      because if it's from another site behind authentification it will display a 401 request
        if (!File.Exists(mediaObject.ThumbnailFilePath)) return thumbnailWidth;
        // Disposing the image right after reading the width releases its hold on the file.
        using (System.Drawing.Image imgThumbnail = System.Drawing.Image.FromFile(mediaObject.ThumbnailFilePath))
        {
            thumbnailWidth = imgThumbnail.Width;
        }

        return thumbnailWidth;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        registerClientScripts();
        
        this.phReorderInstructions.Visible = this.AllowReorder;
    }

    /// <summary>
    /// A null view count is shown as 0.
    /// </summary>
    protected int ResolveNumberOfViews(int? views)
    {
        return views.GetValueOrDefault(0);
    }

    protected string GetMediaURL(Guid mediaID, string siteName)
    {
        var siteHelper = new SiteHelper(siteName);
        // MediaPageWithParameter is used as a format string, with the media id filling placeholder
        // {0}.
        return string.Format(siteHelper.MediaPageWithParameter, mediaID);
    }

    /// <summary>
    /// A null feedback list counts as zero comments.
    /// </summary>
    protected int ResolveNumberOfComments(IList<MediaFeedback> mediaFeedbackList)
    {
        if (mediaFeedbackList == null)
        {
            return 0;
        }
        return mediaFeedbackList.Count;
    }

    protected bool ShowDuration(Media mediaObject)
    {
        if (mediaObject == null) throw new ArgumentNullException("mediaObject");
        // A null or non-positive duration means no duration is shown.
        return mediaObject.Duration.GetValueOrDefault(0) > 0;
    }

    protected string ResolveDuration(Media mediaObject)
    {
        if (mediaObject == null)
            throw new ArgumentNullException("mediaObject");

        // Duration is taken as seconds, so 3725 gives 01h:02m:05s and 125 gives 02m:05s.
        int mediaObjectDurationInSeconds = mediaObject.Duration.GetValueOrDefault(0);
        if (mediaObjectDurationInSeconds <= 0)
        {
            return "0";
        }

        TimeSpan t = TimeSpan.FromSeconds( mediaObjectDurationInSeconds );
        if (t.TotalHours >= 1)
        {
            return string.Format("{0:00}h:{1:00}m:{2:00}s", t.Hours, t.Minutes, t.Seconds);
        }
        return string.Format("{0:00}m:{1:00}s", t.Minutes, t.Seconds);
    }

    protected void btnDelete_Click(Object sender, EventArgs e)
    {
        // The sender must implement IButtonControl or the cast throws; its CommandArgument carries
        // the media Guid.
        IButtonControl deleteButton = (IButtonControl)sender;
        Guid mediaObjectID = Guid.Empty;
        // An unparsable argument, or a Guid with no stored media, does nothing and raises no
        // event.
        if (GuidHelper.TryParseGuid(deleteButton.CommandArgument, out mediaObjectID))
        {
            var delMediaObject = MediaManager.Instance.Retrieve(mediaObjectID);
            if (delMediaObject != null)
            {
                // The event is raised only after DeleteWithFiles returns, so an exception there
                // prevents it.
                MediaManager.Instance.DeleteWithFiles(delMediaObject, this.Page.Server);

                // raise deleted event
                this.OnMediaDeleted(EventArgs.Empty);
            }
        }
    }

    private void registerClientScripts() {
        
        // Dynamic Drag and Drop Library for Table and List Reordering
        // v1.8
        
        // http://jquery-dynamic-list-drag-and-drop.googlecode.com/svn/trunk/jquery.dragsort.js
        if (this.AllowReorder)
        {
            // jQuery is registered before the drag-sort plugin, which runs on top of it.
            ClientScriptHelper.RegisterJQueryInclude(this.Page);
            ClientScriptHelper.RegisterJQueryDragSort(this.Page);
        }
        
        // The drag-sort script placeholder renders only when reordering is allowed.
        this.phDragSortScript.Visible = this.AllowReorder;
    }
}
