/*
 * A user control that shows one classified ad and lets visitors read, post and delete feedback on
 * it. FillControlsFromInstance fills literals, the comment list and custom fields from the bound
 * classified. The submit handler saves HTML-encoded feedback, emails observers from a text
 * template, sends immediate notifications, then reloads the classified so the comment list
 * includes the new entry. The delete handler removes one feedback item and reloads the list the
 * same way. On each render, the comments area follows configuration, and anonymous visitors get a
 * login view when the site disables public comments.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore.Mail;

public partial class Controls_Classifieds_viewClassified : InstanceBoundUserControl<Classified, Guid>
{
    protected override void FillControlsFromInstance(Classified instance)
    {
        // Clearing first means a null instance leaves an empty display rather than values from an
        // earlier binding.
        this.ClearControl();

        if (instance == null)
            return;

        // If the category is not found, the category literal keeps its cleared value.
        ClassifiedCategory category = ClassifiedsRuntimeManager.Instance.CategoryManager.RetrieveCached(instance.CategoryID);

        if (category != null)
            this.litCategory.Text = category.Name;

        // The title is HTML-encoded before going into the literal.
        this.litTitle.Text = HttpUtility.HtmlEncode(instance.Title);
        this.litDescription.Text = instance.Description;
        this.litCreatedTime.Text = instance.CreatedTime.ToString();
        this.litLocation.Text = instance.GetLocationString();

        this.ListComments1.DataSourceClassified = instance.ClassifiedFeedbackList;
        this.ListComments1.DataBind();

        // The subscribe option is preset from whether the current user already observes this
        // classified for "New_Classified_Feedback", the same event name used when observers are
        // emailed on submit.
        this.txtFeedbackComments.Subscribe = ObserverManager.Instance.IsUserObservingClassified(SecurityHelper.GetCurrentUser(), instance, "New_Classified_Feedback");

        // The compensation row needs both a compensation value and the config flag; a free
        // classified with no compensation value keeps the row hidden.
        this.liCompensation.Visible = instance.Compensation != null && ConfigHelper.Classifieds.DisplayCompensation;

        // IsFree wins over the amount: with IsFree true and Compensation 25, the translated
        // "Text_Free" text is shown, not the amount.
        if (instance.IsFree)
            this.litCompensation.Text = TH.Translate(this, "Text_Free");
        else if (instance.Compensation != null)
            this.litCompensation.Text = instance.Compensation.Value.ToString("C");

        this.listCustomFields1.DataSource = instance;
        this.listCustomFields1.DataBind();
    }

	protected void Page_Load(object sender, EventArgs e)
    {
	}

    /// <summary>
    /// Handles the Click event of the btnSubmitComments control.
    /// </summary>
    protected void btnSubmitComments_Click(object sender, EventArgs e)
    {
        // Nothing is saved when validation failed.
        if (!this.Page.IsValid)
            return;

        // The classified comes from request state, not from the instance bound to the control.
        Classified CurrentClassified = StateHelper.GetCurrentClassified();

        if (CurrentClassified == null)
            return; //should never happen, but so will anything else!

        // The user may be null for anonymous visitors; the name typed in the feedback form is then
        // used in the email.
        User CurrentUser = SecurityHelper.GetCurrentUser();

        // Encode user comments submited by the user

        string strFeedbackText = this.Server.HtmlEncode(this.txtFeedbackComments.Text);

        // Submit the user's feedback

        ClassifiedManager.Instance.SubmitFeedbackForClassified(CurrentClassified, strFeedbackText, CurrentUser, this.txtFeedbackComments.Name, this.txtFeedbackComments.Email, this.txtFeedbackComments.Website, this.txtFeedbackComments.Subscribe);

        //Send email to observers

        MediaLibrarianMailMessage message = this.createMailMessage(CurrentUser != null ? CurrentUser.UserName : this.txtFeedbackComments.Name, strFeedbackText, CurrentClassified);

        MediaLibrarianSmtpClient client = new MediaLibrarianSmtpClient();

        string debugInfo = null;
        // Observers are emailed for the same "New_Classified_Feedback" event the subscribe option
        // refers to; debugInfo is not read afterwards.
        ObserverManager.Instance.NotifyObserversByEmail<Classified>(CurrentClassified, "New_Classified_Feedback", message, client, ref debugInfo);

        //send immediate notification if appropriate
        //these are comments, so use NotificationSerial.ClassifiedFeedback

        NotificationsRuntimeManager.Instance.SendNotifications(NotificationSerial.ClassifiedFeedback, MediaLibrarianCore.ClassifiedManager.Instance, CurrentClassified, strFeedbackText, this.SiteHelperObject);

        // Clears the box so the submitted text is not shown again.
        this.txtFeedbackComments.Text = string.Empty;

        // Re-Populate the list of comments for this entry to display the newly submitted feedback

        DataManager.ObjectSpace.Resync(CurrentClassified);

        // The resync above reloads the classified, so this feedback list now includes the
        // just-submitted entry.
        this.ListComments1.DataSourceClassified = CurrentClassified.ClassifiedFeedbackList;
        this.ListComments1.DataBind();
    }

    /// <summary>
    /// Creates the mail message.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="comments">The comments.</param>
    private MediaLibrarianMailMessage createMailMessage(string name, string comments, Classified classified)
    {
        if (classified == null)
            throw new ArgumentNullException("classified");

        MediaLibrarianMailMessage message = new MediaLibrarianMailMessage();

        // The translated subject format receives the component name, site name and root site name
        // as its three arguments.
        message.Subject = string.Format(TH.Translate(this, "Text_NewCommentsOnSite"), ClassifiedManager.Instance.GetComponentName(SiteHelperObject), SiteHelperObject.SiteName, SiteHelper.RootSiteName);
        message.IsBodyHtml = false;
        message.BodyEncoding = System.Text.Encoding.UTF8;

        string body = FileUtils.ReadAllTextFromURL("~/App_Data/Email.NewClassifiedFeedback.txt", true);
        // The template placeholders are filled with the poster's name, the encoded comments and
        // site details.
        message.Body = this.replaceVariables(body, name, comments, classified);

        return message;
    }

    /// <summary>
    /// Replaces the variables.
    /// </summary>
    /// <param name="text">The text.</param>
    private string replaceVariables(string text, string name, string comments, Classified classified)
    {
        // An empty or null template is returned as is, giving an empty message body.
        if (string.IsNullOrEmpty(text))
            return text;

        if (classified == null)
            throw new ArgumentNullException("classified");

        // Placeholders are matched without regard to case, so "%name%" is replaced too.
        text = Regex.Replace(text, "%Name%", name, RegexOptions.IgnoreCase);
        // The link is built by placing the classified ID into the site's classified URL format.
        text = Regex.Replace(text, "%ClassifiedURL%", string.Format(this.SiteHelperObject.External_ClassifiedWithParameter, classified.ClassifiedID));
        text = Regex.Replace(text, "%SiteName%", this.SiteHelperObject.SiteName, RegexOptions.IgnoreCase);
        text = Regex.Replace(text, "%Comments%", comments, RegexOptions.IgnoreCase);
        text = Regex.Replace(text, "%RootSiteName%", SiteHelper.RootSiteName, RegexOptions.IgnoreCase);
        text = Regex.Replace(text, "%ComponentName%", MediaLibrarianCore.ClassifiedManager.Instance.GetComponentName(this.SiteHelperObject), RegexOptions.IgnoreCase);

        return text;
    }

    protected void ListComments1_Delete(object sender, GuidDataIDObjectArgs e)
    {
        Classified CurrentClassified = StateHelper.GetCurrentClassified();

        if (CurrentClassified == null)
            return; //should never happen, but so will anything else!

        // The feedback to delete is identified by the ID carried in the event arguments.
        ClassifiedFeedbackManager.Instance.DeleteByKey(e.ObjectID);

        // Re-Populate the list of comments for this entry to display the last user feedback

        DataManager.ObjectSpace.Resync(CurrentClassified);

        this.ListComments1.DataSourceClassified = CurrentClassified.ClassifiedFeedbackList;
        // Rebinding after the resync drops the deleted entry from the displayed list.
        this.ListComments1.DataBind();
    }

    #region Page overrides
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Set on every render, so the configuration decides whether comments appear at all.
        this.phComments.Visible = ConfigHelper.Classifieds.AllowComments;
        AdjustLeaveCommentsVisibility();
    }
    #endregion

    /// <summary>
    /// This only switches to the must-be-logged-in view; it never switches back, so otherwise the
    /// current view is kept.
    /// </summary>
    public void AdjustLeaveCommentsVisibility()
    {
        // A missing site setting counts as public comments allowed.
        bool comments_hiddenFromPublic = SiteHelperObject.SiteObject.DisablePublicComments.GetValueOrDefault(false);

        if (comments_hiddenFromPublic)
        {
            if (!SecurityHelper.IsCurrentRequestAuthenticated())
                this.mvLeaveComments.SetActiveView(this.viewMustBeLoggedIn);
        }
    }
}
