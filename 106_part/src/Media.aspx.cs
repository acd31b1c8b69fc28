/*
 * An ASP.NET Web Forms page that shows one media item with its title, description, rating,
 * comments, category thumbnails and previous/next navigation. The item shown comes from the hidden
 * field once navigation has set it, and from StateHelper otherwise. Every handler resolves the
 * item again through GetCurrentMedia, so postbacks act on the item last displayed. Page_Load fills
 * the controls and counts a view only on the first request, while previous/next clicks refill the
 * same page and store the new ID. The user's profile keeps rating IDs and view timestamps, and
 * these decide whether a rating edits an existing record and whether a view counts.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using MediaLibrarianCore;
using System.Collections.Generic;
using MediaLibrarian.WebCode;
using MediaLibrarian.WebCode._Media.Components;
using System.Web.Security;
using MediaLibrarianCore.Helpers;
using System.Text.RegularExpressions;
using System.Collections;
using MediaLibrarianCore.Mail;
using PrinoRen;

public class Photos_Media : BaseComponentPage, System.Web.SessionState.IRequiresSessionState
{
    #region Constants

    /// <summary>
    /// A repeat view of the same media by the same profile counts again only when more than this
    /// many days, compared as TimeSpan.FromDays, have passed since the stored timestamp.
    /// </summary>
    public const int MaxNumberOfDaysMediaViewDoesNotCount = 1;

    #endregion // Constants

    #region Controls

    protected HiddenField hfSavedMediaID;
    protected HyperLink hlBackToCategory;
    protected Literal litTitle;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divMediaTitle;
    protected Controls_jQuery_jEditable JEditable1;
    protected LinkButton btnPrevious;
    protected LinkButton btnNext;
    protected Controls_viewMedia ViewMedia1;
    protected LinkButton btnPrevious2;
    protected LinkButton btnNext2;
    protected Literal litMediaType1;
    protected AjaxControlToolkit.Rating Rating1;
    protected UpdatePanel upanelRate;
    protected Controls_listComments ListComments1;
    protected Literal litMediaType2;
    protected Controls_comments txtMediaFeedbackComments;
    protected Button btnSubmitComments;
    protected View viewLeaveComments;
    protected View viewMustBeLoggedIn;
    protected MultiView mvLeaveComments;
    protected UpdatePanel upanelComments;
    protected Controls_UpdateProgress UpdateProgress1;
    protected Controls_thumbnails Thumbnails1;
    protected Panel panelThumbnails;

    #endregion // Controls

    #region Properties

    /// <summary>
    /// Casts the context profile to ProfileCommon so the typed MediaRatingIDs and ViewedMediaIDs
    /// collections can be read and written.
    /// </summary>
    protected new ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)base.Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)base.Context.ApplicationInstance;
        }
    }

    #region ComponentManager

    public override IComponentManager ComponentManager
    {
        get
        {
            return MediaManager.Instance;
        }
    }

    #endregion // ComponentManager

    #region SavedMediaID

    /// <summary>
    /// Carries the ID of the item reached through previous/next across postbacks in hfSavedMediaID.
    /// GetCurrentMedia treats Guid.Empty as meaning that nothing has been saved.
    /// </summary>
    public Guid SavedMediaID
    {
        get
        {
            Guid mediaId = Guid.Empty;
            GuidHelper.TryParseGuid(this.hfSavedMediaID.Value, out mediaId);
            return mediaId;
        }
        set
        {
            hfSavedMediaID.Value = value.ToString();
        }
    }

    #endregion // SavedMediaID

    #endregion // Properties

    #region Methods

    /// <summary>
    /// The saved ID wins over StateHelper. After a navigation click, later postbacks for comments,
    /// rating and deletion therefore target the navigated item rather than the one the page first
    /// loaded.
    /// </summary>
    protected Media GetCurrentMedia()
    {
        if (!SavedMediaID.Equals(Guid.Empty))
        {
            return MediaManager.Instance.Retrieve(SavedMediaID);
        }
        else
        {
            return StateHelper.GetCurrentMedia();
        }
    }

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding and counting happen only on the first request. On postback the controls keep
        // their state and each handler refills what it changes, so a postback does not bump the
        // view counter again.
        if (!this.IsPostBack)
        {
            Media mediaObject = GetCurrentMedia();

            if (mediaObject == null)
            {
                return;
            }

            FillControlsFromInstance(mediaObject);

            IncreaseNumberOfViews(mediaObject);
        }
    }

    /// <summary>
    /// Called from Page_Load and from PreviousNext_Click. It rebinds every part of the page for the
    /// given item.
    /// </summary>
    protected virtual void FillControlsFromInstance(Media mediaObject)
    {
        if (mediaObject == null)
        {
            return;
        }

        // View media
        this.ViewMedia1.DataSource = mediaObject;
        this.ViewMedia1.DataBind();

        // Media type
        this.litMediaType1.Text = MediaLibrarianCore.Helpers.EnumHelper.GetDescription(mediaObject.Type).ToLower();
        this.litMediaType2.Text = this.litMediaType1.Text;

        // Title
        this.litTitle.Text = mediaObject.Title;
        // Hides the title container when the title is empty.
        this.divMediaTitle.Visible = (litTitle.Text.Length > 0);

        // Description
        this.JEditable1.Text = mediaObject.Description;
        this.JEditable1.ModelID = mediaObject.MediaID;

        // Rating
        MediaRatingIDsCollection mediaRatingIDs = Profile.MediaRatingIDs;
        MediaRating mediaRatingObject = searchRatingForMedia(mediaRatingIDs, mediaObject);
        if (mediaRatingObject != null)
        {
            this.Rating1.CurrentRating = (int)mediaRatingObject.RatingValue;
        }
        else
        {
            this.Rating1.CurrentRating = 0;
        }

        // Comments
        this.ListComments1.DataSourceMedia = mediaObject.MediaFeedbackList;
        this.ListComments1.DataBind();

        // Presets the subscribe option from whether the user already observes this media under
        // "New_Media_Feedback", the same event key that btnSubmitComments_Click notifies.
        this.txtMediaFeedbackComments.Subscribe = ObserverManager.Instance.IsUserObservingMedia(SecurityHelper.GetCurrentUser(), mediaObject, "New_Media_Feedback");

        ////////////////////////////////////
        // Media category
        MediaCategory currentCategory = mediaObject.MediaCategoryObject;
        // When the item has no category, the thumbnails, the back link and the navigation buttons
        // are left as they were.
        if (currentCategory != null)
        {
            IList<Media> allMedia = currentCategory.MediaList;

            this.Thumbnails1.DataSource = allMedia;
            this.Thumbnails1.DataBind();

            this.hlBackToCategory.Text = string.Format("{0} '<strong>{1}</strong>'", base.GetLocalResourceObject("hlBackToCategory_Text"), currentCategory.Name);
            // The back link goes to the site's category URL, with the category ID passed as the
            // mediaCategoryID query value.
            this.hlBackToCategory.NavigateUrl = string.Format("{0}?mediaCategoryID={1}", base.SiteHelperObject.CategoryURL, currentCategory.MediaCategoryID);

            setPreviousNextControls(allMedia, mediaObject);
        }
    }

    /// <summary>
    /// The order of the category's MediaList defines previous and next. For example, with three
    /// items and the current one at index 0, Previous is hidden and Next carries
    /// allMedia[1].MediaID.
    /// </summary>
    private void setPreviousNextControls(IList<Media> allMedia, Media currentMedia)
    {
        if (currentMedia == null)
        {
            throw new ArgumentNullException("currentMedia", "Invalid current Media for setting Previous and Next controls.");
        }

        if ((allMedia == null) || (allMedia.Count < 2))
        {
            this.btnPrevious.Visible = false;
            this.btnNext.Visible = false;

            return;
        }

        // If the current item is not in the list, currentIndex is -1. Previous is then hidden and
        // Next points at allMedia[0].
        int currentIndex = indexOf(allMedia, currentMedia);
        this.btnPrevious.Visible = (currentIndex > 0);
        this.btnNext.Visible = (currentIndex < (allMedia.Count - 1));

        if (this.btnNext.Visible)
        {
            this.btnNext.CommandArgument = allMedia[currentIndex + 1].MediaID.ToString();
        }

        if (this.btnPrevious.Visible)
        {
            this.btnPrevious.CommandArgument = allMedia[currentIndex - 1].MediaID.ToString();
        }

        // Mirrors the first button pair into the second pair so that both sets of links act alike.
        this.btnNext2.CommandArgument = this.btnNext.CommandArgument;
        this.btnPrevious2.CommandArgument = this.btnPrevious.CommandArgument;

        this.btnNext2.Visible = this.btnNext.Visible;
        this.btnPrevious2.Visible = this.btnPrevious.Visible;
    }

    /// <summary>
    /// Matches by MediaID rather than by reference, so an item loaded separately is still found.
    /// Returns the first matching index, or -1.
    /// </summary>
    private int indexOf(IList<Media> mediaCollection, Media media)
    {
        if (media == null)
        {
            return -1; // - significa not found
        }

        if ((mediaCollection == null) || (mediaCollection.Count == 0))
        {
            return -1; // - significa not found
        }

        for (int i = 0; i < mediaCollection.Count; i++)
        {
            if (mediaCollection[i].MediaID.Equals(media.MediaID))
            {
                return i;
            }
        }

        return -1; // not found
    }

    /// <summary>
    /// Shared click handler for all four navigation buttons, whose CommandArgument holds the target
    /// MediaID. An unparsable argument or an unknown ID leaves the page unchanged.
    /// </summary>
    protected void PreviousNext_Click(object sender, EventArgs e)
    {
        IButtonControl button = sender as IButtonControl;

        Guid mediaID = Guid.Empty;
        if (GuidHelper.TryParseGuid(button.CommandArgument, out mediaID))
        {
            Media mediaObject = MediaManager.Instance.Retrieve(mediaID);
            if (mediaObject == null)
            {
                return;
            }

            // Applies the same rule as IsCurrentRequestAuthorized: an unauthenticated request on a
            // login-only site may only move to public media.
            if (!this.isPublicSiteOrRequestAuthenticated() && !mediaObject.IsPublic)
            {
                return;
            }

            // Saved before refilling so that later postbacks resolve to this item. Navigating this
            // way does not call IncreaseNumberOfViews.
            SavedMediaID = mediaObject.MediaID;

            FillControlsFromInstance(mediaObject);
        }
    }

    #endregion // Page Events

    #region Comments

    /// <summary>
    /// Flow: validate, store the feedback, mail the observers, send notifications, clear the box,
    /// then reload and rebind the comment list.
    /// </summary>
    protected void btnSubmitComments_Click(object sender, EventArgs e)
    {
        if (!Page.IsValid)
        {
            return;
        }

        Media mediaObject = GetCurrentMedia();
        if (mediaObject == null)
        {
            return;
        }

        // store in db
        User currentUser = SecurityHelper.GetCurrentUser();

        // The text is HTML-encoded once, and that encoded text is what gets stored, mailed and
        // passed to the notifications.
        string comments = this.Server.HtmlEncode(this.txtMediaFeedbackComments.Text);

        MediaManager.Instance.SubmitFeedbackForMedia(mediaObject, comments, currentUser, this.txtMediaFeedbackComments.Name, this.txtMediaFeedbackComments.Email, this.txtMediaFeedbackComments.Website, this.txtMediaFeedbackComments.Subscribe);

        // notify everyone
        MediaLibrarianMailMessage mm = this.createMailMessage((currentUser != null) ? currentUser.UserName : this.txtMediaFeedbackComments.Name, comments, mediaObject);
        MediaLibrarianSmtpClient smtpClient = new MediaLibrarianSmtpClient();

        // The ref output of NotifyObserversByEmail is not used afterwards.
        string trash = null;
        ObserverManager.Instance.NotifyObserversByEmail(mediaObject, "New_Media_Feedback", mm, smtpClient, ref trash);

        NotificationsRuntimeManager.Instance.SendNotifications(NotificationSerial.MediaFeedback, MediaManager.Instance, mediaObject, comments, this.SiteHelperObject);

        // clear txtbox
        this.txtMediaFeedbackComments.Text = string.Empty;

        // Resync reloads the media so that MediaFeedbackList includes the new feedback before the
        // list is rebound.
        DataManager.ObjectSpace.Resync(mediaObject);

        // refresh list
        this.ListComments1.DataSourceMedia = mediaObject.MediaFeedbackList;
        this.ListComments1.DataBind();
    }

    /// <summary>
    /// Builds a plain-text UTF-8 message. The subject's resource format gets the site name as {0}
    /// and the root site name as {1}, and the body comes from the App_Data template with its
    /// placeholders filled in.
    /// </summary>
    private MediaLibrarianMailMessage createMailMessage(string name, string comments, Media mediaObject)
    {
        if (mediaObject == null)
        {
            throw new ArgumentNullException("mediaObject");
        }

        MediaLibrarianMailMessage result = new MediaLibrarianMailMessage();
        result.Subject = string.Format(this.GetLocalResourceObject("NewMediaFeedbackEmailSubject").ToString(), this.SiteHelperObject.SiteName, SiteHelper.RootSiteName);

        result.IsBodyHtml = false;
        result.BodyEncoding = System.Text.Encoding.UTF8;

        string bodyBase = FileUtils.ReadAllTextFromURL("~/App_Data/Email.NewMediaFeedback.txt", true);

        result.Body = this.replaceVariables(bodyBase, name, comments, mediaObject);

        return result;
    }

    /// <summary>
    /// Replaces each %Token% with its value. Every token is matched case-insensitively except
    /// %MediaURL%, which is matched case-sensitively. A null or empty template is returned
    /// unchanged without checking mediaObject.
    /// </summary>
    private string replaceVariables(string text, string name, string comments, Media mediaObject)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        if (mediaObject == null)
        {
            throw new ArgumentNullException("mediaObject");
        }

        text = Regex.Replace(text, "%Name%", name, RegexOptions.IgnoreCase);
        // External_MediaPageWithParameter is a format string whose {0} receives the media ID.
        text = Regex.Replace(text, "%MediaURL%", string.Format(this.SiteHelperObject.External_MediaPageWithParameter, mediaObject.MediaID));
        text = Regex.Replace(text, "%SiteName%", this.SiteHelperObject.SiteName, RegexOptions.IgnoreCase);
        text = Regex.Replace(text, "%Comments%", comments, RegexOptions.IgnoreCase);
        text = Regex.Replace(text, "%RootSiteName%", MediaLibrarianCore.Helpers.SiteHelper.RootSiteName, RegexOptions.IgnoreCase);
        text = Regex.Replace(text, "%ComponentName%", MediaManager.Instance.GetComponentName(this.SiteHelperObject), RegexOptions.IgnoreCase);

        return text;
    }

    #endregion // Comments

    #region viewCount

    /// <summary>
    /// Counts views once per profile per window. Example: a first view on Monday at 10:00 counts
    /// and is recorded; a return on Tuesday at 09:00 (23 hours later) does not count; a return on
    /// Tuesday at 10:01 counts and resets the timestamp. Views that do not count leave the
    /// timestamp unchanged, so the window is measured from the last counted view.
    /// </summary>
    protected void IncreaseNumberOfViews(Media mediaObject)
    {
        if (mediaObject == null)
        {
            return;
        }

        ViewedMediaIDsDictionary viewedMediaIDs = Profile.ViewedMediaIDs;
        KeyValuePair<Guid, DateTime>? viewedMediaEntry = getViewedMediaEntry(viewedMediaIDs, mediaObject.MediaID);

        if (viewedMediaEntry == null)
        {
            MediaManager.Instance.IncreaseViewNumber(mediaObject);
            // A first view adds a new entry, while the branch below overwrites the existing one
            // through the indexer.
            Profile.ViewedMediaIDs.Add(mediaObject.MediaID, DateTime.Now);
        }
        else if (DateTime.Now - viewedMediaEntry.Value.Value > TimeSpan.FromDays(MaxNumberOfDaysMediaViewDoesNotCount))
        {
            MediaManager.Instance.IncreaseViewNumber(mediaObject);
            Profile.ViewedMediaIDs[mediaObject.MediaID] = DateTime.Now;
        }
    }

    #endregion // viewCount

    #region Rating

    /// <summary>
    /// The first rating from a profile creates a MediaRating and stores its ID in the profile;
    /// later changes update that same record. short.Parse throws if e.Value is not numeric.
    /// </summary>
    protected void Rating1_Changed(object sender, AjaxControlToolkit.RatingEventArgs e)
    {
        Media mediaObject = GetCurrentMedia();
        if (mediaObject == null)
        {
            return;
        }

        MediaRatingIDsCollection mediaRatingIDs = Profile.MediaRatingIDs;
        MediaRating mediaRatingObject = searchRatingForMedia(mediaRatingIDs, mediaObject);

        short ratingValue = short.Parse(e.Value);

        if (mediaRatingObject == null)
        {
            MediaRating mediaRatingNew = MediaManager.Instance.RateMedia(mediaObject, ratingValue, SecurityHelper.GetCurrentUser());
            Profile.MediaRatingIDs.Add(mediaRatingNew.MediaRatingID);
        }
        else
        {
            mediaRatingObject.RatingValue = ratingValue;

            MediaRatingManager.Instance.Save(mediaRatingObject);
        }

        // Clears the cached average so the next read reflects the new or changed rating.
        mediaObject.InvalidateAverageRatingCache();

        NotificationsRuntimeManager.Instance.SendNotifications(NotificationSerial.MediaRating, MediaManager.Instance, mediaObject, "Rating: " + ratingValue.ToString(), this.SiteHelperObject);
    }

    #endregion // Rating

    #region Media comments

    /// <summary>
    /// Deletes the feedback whose ID arrives in the event args, then reloads the media and rebinds
    /// the list in the same way as after a submission.
    /// </summary>
    protected void ListComments1_Delete(object sender, GuidDataIDObjectArgs e)
    {
        Media mediaObject = GetCurrentMedia();
        if (mediaObject == null)
        {
            return;
        }

        MediaFeedbackManager.Instance.DeleteByKey(e.ObjectID);

        DataManager.ObjectSpace.Resync(mediaObject);

        // refresh list
        this.ListComments1.DataSourceMedia = mediaObject.MediaFeedbackList;
        this.ListComments1.DataBind();
    }

    #endregion // Media comments

    /// <summary>
    /// Scans the profile's entries linearly and returns the matching pair, or null when the profile
    /// has none. Guid.Empty is rejected with ArgumentNullException.
    /// </summary>
    private KeyValuePair<Guid, DateTime>? getViewedMediaEntry(ViewedMediaIDsDictionary viewedMediaIDs, Guid mediaID)
    {
        if (mediaID.Equals(Guid.Empty))
        {
            throw new ArgumentNullException("mediaID");
        }

        if ((viewedMediaIDs == null) || (viewedMediaIDs.Count == 0))
        {
            return null;
        }

        foreach (KeyValuePair<Guid, DateTime> viewedMediaEntry in viewedMediaIDs)
        {
            if (viewedMediaEntry.Key.Equals(mediaID))
            {
                return viewedMediaEntry;
            }
        }

        return null;
    }

    /// <summary>
    /// Loads each stored rating ID one at a time and returns the first rating whose MediaID
    /// matches. The cost grows with the number of ratings the profile has made anywhere.
    /// </summary>
    private MediaRating searchRatingForMedia(MediaRatingIDsCollection mediaRatingsIDs, Media mediaObject)
    {
        if (mediaObject == null)
        {
            throw new ArgumentNullException("mediaObject");
        }

        if ((mediaRatingsIDs == null) || (mediaRatingsIDs.Count == 0))
        {
            return null;
        }

        MediaRating mediaRatingObject;

        foreach (Guid mediaRatingID in mediaRatingsIDs)
        {
            mediaRatingObject = MediaRatingManager.Instance.Retrieve(mediaRatingID);
            if ((mediaRatingObject != null) && (mediaRatingObject.MediaID == mediaObject.MediaID))
            {
                return mediaRatingObject;
            }
        }

        return null;
    }

    #endregion // Methods

    #region Authorization

    /// <summary>
    /// Access is granted when the site does not require login, when the request is authenticated,
    /// or when the current media is public. A missing media item on a login-only site is denied.
    /// </summary>
    protected override bool IsCurrentRequestAuthorized()
    {
        bool isPublicSiteOrAuthenticated = this.isPublicSiteOrRequestAuthenticated();

        if (isPublicSiteOrAuthenticated)
        {
            return true;
        }

        Media mediaObject = GetCurrentMedia();
        return ((mediaObject != null) && (mediaObject.IsPublic));
    }

    private bool isPublicSiteOrRequestAuthenticated()
    {
        return (!this.SiteHelperObject.SiteObject.RequiresLogin()) || (SecurityHelper.IsCurrentRequestAuthenticated());
    }

    #endregion // Authorization

    /// <summary>
    /// Runs after the event handlers, so the choice of comment view reflects the page's final
    /// state.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        this.AdjustLeaveCommentsVisibility();
    }

    /// <summary>
    /// Only ever switches to viewMustBeLoggedIn and never back. A null DisablePublicComments counts
    /// as false.
    /// </summary>
    public void AdjustLeaveCommentsVisibility()
    {
        bool disablePublicComments = this.SiteHelperObject.SiteObject.DisablePublicComments.GetValueOrDefault(false);

        if (disablePublicComments && !SecurityHelper.IsCurrentRequestAuthenticated())
        {
            this.mvLeaveComments.SetActiveView(this.viewMustBeLoggedIn);
        }
    }
}
