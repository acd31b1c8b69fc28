/*
 * Edits one blog post by overriding hooks of a generic edit user control, with BlogPostManager as
 * its manager. FillControlsFromInstance copies a post into the form, and FillInstanceFromControls
 * copies the form back into a post. A checked do-not-post box is stored as a null post date, and
 * while it is checked the date picker is disabled. Creating a new post queues a subscriber
 * notification for the current site. Uploaded image HTML is appended to the body editor.
 */
using System.Data;
using System;
using System.Web.Security;
using System.Web.UI.Adapters;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MediaLibrarianWeb;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using zalnoRo.WebControls;


public class Controls_editBlogPost : CssBasedEditUserControl<BlogPost, Guid>
{
    protected UserControls.Controls_InlineMessage InlineMessage1;
    protected zalnoRo.WebControls.TextBoxPlus txtTitle;
    protected RequiredFieldValidator rfvTitle;
    protected zalnoRo.WebControls.DatePicker dpPostDate;
    protected MediaLibrarianWeb.CustomWebControls.FixedCheckBox cbDoNotPost;
    protected Controls_txtHtml txtHtml1;
    protected UserControls.UploadSingleImageWithResize uploadSingleImageWithResize1;
    protected zalnoRo.WebControls.TextBoxPlus Tags1;

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)this.Context.Profile; }
    }

    #region KnownIssues

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }


    #endregion

    /// <summary>
    /// Runs the base handling first, then enqueues a new-blog-post notification keyed by the
    /// current site name.
    /// </summary>
    protected override void OnNewDataObjectCreated(DataObjectArgs<BlogPost> args)
    {
        base.OnNewDataObjectCreated(args);

        NotificationQueueItemManager.Instance.Enqueue(NotificationSerial.NewBlogPost, base.SiteHelperObject.SiteName);//naqueue notification to subscribers
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // Default date for a fresh form; FillControlsFromInstance overwrites it when an existing
        // post is shown.
        this.dpPostDate.SelectedDate = DateTime.Now;
        uploadSingleImageWithResize1.DestinationFolderName = "Blog";
    }

    protected override BaseManager<BlogPost, Guid> Manager
    {
        get { return BlogPostManager.Instance; }
    }

    protected override void FillControlsFromInstance(BlogPost instance)
    {
        // Resetting first means a null instance leaves an empty form rather than values from an
        // earlier post.
        this.ClearControl();

        if (instance == null)
            return;

        this.txtTitle.Text = instance.Title;
        this.dpPostDate.SelectedDate = instance.PostDate;
        // A null PostDate marks a post that is not posted, so it ticks the do-not-post box.
        this.cbDoNotPost.Checked = instance.PostDate == null;

        this.txtHtml1.Text = instance.Description;
        this.Tags1.Text = TagManager.Instance.GetString(instance.TagList);
    }

    protected override void FillInstanceFromControls(ref BlogPost instance)
    {
        // Author and site come from the current request on every save, replacing whatever the
        // loaded post held.
        instance.MembershipID = SecurityHelper.GetCurrentUserMembershipID();
        instance.Title = this.txtTitle.Text;
        instance.PostDate = !this.cbDoNotPost.Checked ? GetPostDateAndTime(this.dpPostDate.SelectedDate) : null;
        instance.Description = txtHtml1.Text;
        instance.SiteObject = SiteHelper.GetCurrentSiteObject();
        // Tags are rebuilt from the text box, so removed tags disappear, and clearing first avoids
        // duplicates.
        instance.TagList.Clear();
        TagManager.Instance.AddTagsFromString(instance.TagList, this.Tags1.Text);
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    public override void ClearControl()
    {
        this.txtTitle.Text = string.Empty;
        this.dpPostDate.SelectedDate = DateTime.Now;
        this.Tags1.Text = string.Empty;
        this.txtHtml1.Text = string.Empty;
        this.cbDoNotPost.Checked = false;
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // Set at prerender so the checkbox state left by postback events decides whether the date
        // is editable.
        this.dpPostDate.Enabled = !this.cbDoNotPost.Checked;
    }

    protected override void Render(HtmlTextWriter writer)
    {
        //if non new item selected, if possible
        if (this.dpPostDate.SelectedDate == null)
        {
            // Keeps the picker from rendering empty, for example after loading a post whose date
            // is null.
            this.dpPostDate.SelectedDate = DateTime.Now;
        }

        base.Render(writer);
    }

    protected void uploadSingleImageWithResize1_ImageUploaded(object sender, ImageFileUploadedArgs e)
    {
        // Appends rather than replaces, so repeated uploads accumulate in the body.
        txtHtml1.Text += e.AccessHtml;
    }

    private DateTime? GetPostDateAndTime(DateTime? date)
    {
        if (date == null)
            return null;

        // Keeps the picked day but takes the time of day from the server clock, so a day saved at
        // 14:05:09 gets that time.
        return new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
    }
}
