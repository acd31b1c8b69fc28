/*
 * Renders one blog post, either its full HTML description or a truncated plain-text preview, along
 * with its author, post date, tags, a comment-count link, the comment list and a form for leaving
 * a comment. The controls are filled from the bound instance. Submitting or deleting a comment
 * instead looks up the current post through StateHelper, resyncs it from the object space and
 * rebinds the comment list so the change shows. A new comment also emails observers, using a text
 * template with placeholders, and sends site notifications. Before rendering, the comment form is
 * swapped for a login prompt when public comments are disabled and the request is anonymous.
 */
using MediaLibrarianCore;
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore.Mail;
using System.Text.RegularExpressions;
using MediaLibrarianCore.Helpers;
using Helpers = MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

public class Controls_Blog_viewBlogPost : InstanceBoundUserControl<BlogPost, Guid>
{
    /// <summary>
    /// A plain-text preview longer than this is cut to its first 300 characters plus "...", so a
    /// preview is at most 303 characters.
    /// </summary>
    public const int MaxCharactersForPreview = 300;

    protected HyperLink hlBlogTitle;
    protected Literal litBy;
    protected Literal litPosted;
    protected Literal litDescription;
    protected Repeater rptTags;
    protected HyperLink hlComments;
    protected Controls_listComments ListComments1;
    protected Controls_comments txtFeedbackComments;
    protected Button btnSubmitComments;
    protected View viewLeaveComments;
    protected View viewMustBeLoggedIn;
    protected MultiView mvLeaveComments;
    protected UpdatePanel upanelComments;
    protected Controls_UpdateProgress UpdateProgress1;
    protected Panel panelComments;

    public bool DisplayComments { get { return panelComments.Visible; } set { panelComments.Visible = value; } }

    public bool ShowPreviewOnly
    {
        // ViewState keeps the flag across postbacks, and a value that was never set reads as
        // false.
        get { object val = this.ViewState["ShowPreviewOnly"]; return val != null && (bool)val; }
        set { this.ViewState["ShowPreviewOnly"] = value; }
    }

    protected override void FillControlsFromInstance(BlogPost instance)
    {
        // Clearing first means a null instance leaves the control empty instead of showing the
        // previous post.
        this.ClearControl();
        if (instance == null) return;

        hlBlogTitle.Text = instance.Title;
        // Links back to the current raw URL with blogpostid set to this post.
        hlBlogTitle.NavigateUrl = URLs.AddQueryParameterToRawUrl("blogpostid", instance.BlogPostID.ToString(), true);
        litBy.Text = ((MediaLibrarianMembershipProvider)Membership.Provider).GetUserName(instance.MembershipID);

        litPosted.Text = instance.PostDate.HasValue ? instance.PostDate.Value.ToString("F") : TH.Translate(this, "Text_NotPostedYet");

        if (ShowPreviewOnly)
        {
            // Markup is stripped before cutting, so the cut can't split a tag; a 450-character
            // text becomes its first 300 characters followed by "...".
            string plain_text = Helpers.TextHelper.Html2Text(instance.Description);
            litDescription.Text = (plain_text.Length > MaxCharactersForPreview) ? plain_text.Substring(0, MaxCharactersForPreview) + "..." : plain_text;
        }
        else litDescription.Text = instance.Description;

        rptTags.DataSource = instance.TagList;
        rptTags.DataBind();

        // The translated format string receives the feedback count as its first argument.
        hlComments.Text = string.Format(TH.Translate(this, "Text_Comments"), instance.BlogPostFeedbackList.Count);
        // The page format is filled with the post id, and the #comments fragment jumps to the
        // comment section.
        hlComments.NavigateUrl = string.Format(SiteHelperObject.BlogPageWithParameter + "#comments", instance.BlogPostID);

        //Fill list of comments
        ListComments1.DataSourceBlogPost = instance.BlogPostFeedbackList;
        ListComments1.DataBind();

        //fill add new comment form
        txtFeedbackComments.Subscribe = ObserverManager.Instance.IsUserObservingBlogPost(SecurityHelper.GetCurrentUser(), instance, "New_BlogPost_Feedback");
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void btnSubmitComments_Click(object sender, System.EventArgs e)
    {
        // Nothing is saved when any validator on the page failed.
        if (!Page.IsValid) return;

        //get current displayed instance
        BlogPost blogPost = StateHelper.GetCurrentBlogPost();
        // The post comes from request state rather than the bound instance, so with no current
        // post the click does nothing.
        if (blogPost == null) return;

        // The user is null for anonymous visitors, and the mail then uses the name typed into the
        // form.
        User user = SecurityHelper.GetCurrentUser();

        //encode comments
        string comments = Server.HtmlEncode(txtFeedbackComments.Text);

        //add comment
        BlogPostManager.Instance.SubmitFeedbackForBlogPost(blogPost, comments, user,
            txtFeedbackComments.Name, txtFeedbackComments.Email, txtFeedbackComments.Website, txtFeedbackComments.Subscribe);

        //notify others who are observing
        MediaLibrarianMailMessage message = createMailMessage(user != null ? user.UserName : txtFeedbackComments.Name, comments, blogPost);
        MediaLibrarianSmtpClient client = new MediaLibrarianSmtpClient();
        string log = null;
        // The "New_BlogPost_Feedback" key matches the one used to preset the Subscribe box in
        // FillControlsFromInstance.
        ObserverManager.Instance.NotifyObserversByEmail<BlogPost>(blogPost, "New_BlogPost_Feedback", message, client, ref log);

        //send notifications
        NotificationsRuntimeManager.Instance.SendNotifications(NotificationSerial.NewBlogPostFeedback, BlogPostManager.Instance, blogPost, comments, SiteHelperObject);

        //reset the form
        txtFeedbackComments.Text = string.Empty;

        //refresh list
        DataManager.ObjectSpace.Resync(blogPost);
        // Resync reloads the post so the feedback list includes the comment just added.
        ListComments1.DataSourceBlogPost = blogPost.BlogPostFeedbackList;
        ListComments1.DataBind();
    }

    protected void ListComments1_Delete(object sender, GuidDataIDObjectArgs e)
    {
        //get current displayed instance
        BlogPost blogPost = StateHelper.GetCurrentBlogPost();
        // With no current post, nothing is deleted.
        if (blogPost == null) return;
        
        //delete
        BlogPostFeedbackManager.Instance.DeleteByKey(e.ObjectID);

        //refresh list
        DataManager.ObjectSpace.Resync(blogPost);
        // Resync reloads the post so the deleted feedback no longer appears when the list is
        // rebound.
        ListComments1.DataSourceBlogPost = blogPost.BlogPostFeedbackList;
        ListComments1.DataBind();
    }

    private MediaLibrarianMailMessage createMailMessage(string name, string comments, BlogPost blogPost)
    {
        if (blogPost == null) throw new ArgumentNullException("blogPost");

        MediaLibrarianMailMessage mailMessage = new MediaLibrarianMailMessage();
        mailMessage.Subject = string.Format(TH.Translate(this, "Text_NewCommentOnSite"),
                                BlogPostManager.Instance.GetComponentName(SiteHelperObject), SiteHelperObject.SiteName, SiteHelper.RootSiteName);
           
        mailMessage.IsBodyHtml = false;
        mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
        // The body is plain UTF-8 text built from the template file in App_Data.
        string text = Helpers.FileUtils.ReadAllTextFromURL("~/App_Data/Email.NewBlogPostFeedback.txt", true);
        mailMessage.Body = replaceVariables(text, name, comments, blogPost);

        return mailMessage;
    }
    private string replaceVariables(string text, string name, string comments, BlogPost blogPost)
    {
        // A null or empty template is returned as it is, before the post is checked.
        if (string.IsNullOrEmpty(text)) return text;
        if (blogPost == null) throw new ArgumentNullException("blogPost");

        //you can use the variables in your email template and the will be populated by this expression
        text = Regex.Replace(text, "%Name%", name, RegexOptions.IgnoreCase);
        // Unlike the other placeholders, this one is matched case-sensitively, so only the exact
        // spelling %BlogPostURL% is replaced.
        text = Regex.Replace(text, "%BlogPostURL%", string.Format(SiteHelperObject.External_BlogPageWithParameter, blogPost.BlogPostID));
        text = Regex.Replace(text, "%SiteName%", SiteHelperObject.SiteName, RegexOptions.IgnoreCase);
        // The comments were already HTML-encoded by the click handler, so encoded entities such as
        // &amp; appear as they are in the plain-text mail.
        text = Regex.Replace(text, "%Comments%", comments, RegexOptions.IgnoreCase);
        text = Regex.Replace(text, "%RootSiteName%", SiteHelper.RootSiteName, RegexOptions.IgnoreCase);
        text = Regex.Replace(text, "%ComponentName%", BlogPostManager.Instance.GetComponentName(SiteHelperObject), RegexOptions.IgnoreCase);

        return text;
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
            
        // This runs during pre-render, after the postback events have been handled, so the view
        // reflects the request's final authentication state.
        AdjustLeaveCommentsVisibility();
    }

    /// <summary>
    /// If user is not logged in and PublicComments are disabled, than ask for
    /// but signing in.
    /// </summary>
    public void AdjustLeaveCommentsVisibility()
    {
        // A missing setting counts as public comments being allowed.
        bool disableComments = SiteHelperObject.SiteObject.DisablePublicComments.GetValueOrDefault(false);
        // In every other case the active view is left as it was.
        if (disableComments && !SecurityHelper.IsCurrentRequestAuthenticated())
        {
            //if disable comments, than display please login label
            mvLeaveComments.SetActiveView(viewMustBeLoggedIn);
            return;
        }

    }
}
