/*
 * Renders the blog page. On first load it shows either one requested post or a list of posts
 * filtered by month and year or by tag, and fills the side panels with a tag cloud, monthly stats
 * and the five latest posts. Page_Load binds the data and sets whether the single-post view is
 * visible. OnPreRender runs later and hides the list whenever that view is visible, so the list
 * and the single post are never shown together. Access is granted when the site needs no login or
 * the request is authenticated.
 */
using System;
using System.Collections.Generic;
using MediaLibrarianCore;
using RssToolkit.Web.WebControls;
using MediaLibrarian.WebCode;
using ASP;

public class Blog : BaseComponentPage, System.Web.SessionState.IRequiresSessionState
{
    // defined in .aspx
    protected RssHyperLink btnSubscribe;
    protected Controls_Blog_listBlogPosts listBlogPosts1;
    protected Controls_Blog_viewBlogPost viewBlogPost1;
    protected Controls_tagCloud TagCloud1;
    protected Controls_StyledPanel boxTags;
    protected Controls_monthList MonthList1;
    protected Controls_StyledPanel boxMonthList;
    protected Controls_Blog_listLatestBlogPosts ListLatestBlogPosts1;
    protected Controls_StyledPanel boxLatest;

    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)base.Context.Profile; }
    }               
    
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)base.Context.ApplicationInstance; }
    }

    // tag filter (coming from the URL)
    public string CurrentTag
    {
        get
        {
            return StateHelper.GetCurrentQuery("tag");
        }
    }
    // month filter (coming from the URL)
    public int CurrentMonth
    {
        get
        {            
            string m = StateHelper.GetCurrentQuery("month");
            int month = 0;
            // TryParse leaves 0 on a missing or non-numeric value, so "?month=abc" gives 0, which
            // Page_Load treats as no month filter.
            int.TryParse(m, out month);
            return month;
        }
    }
    // year filter (coming from the URL)
    public int CurrentYear
    {
        get
        {
            string y = StateHelper.GetCurrentQuery("year");
            int year = 0;
            int.TryParse(y, out year);
            return year;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // On postbacks nothing is rebound, and the controls keep what they rendered before.
        if (IsPostBack) return;

        // verify if we are asking for a special post
        BlogPost post = StateHelper.GetCurrentBlogPost();

        // bind general data
        IList<BlogPost> posts = null;

        if (post != null)
        {
            viewBlogPost1.DataSource = post;
            viewBlogPost1.DataBind();
        }
        else
        {
            // get how many post to display
            int? limit = this.SiteHelperObject.SiteObject.Blog_PostsPerPage;

            // get posts filtered by month, or tag
            if (this.CurrentMonth > 0 && this.CurrentYear > 0)
            {
                // Both month and year must be above zero. For example, month=3 with no year falls
                // through to the tag query below.
                posts = BlogPostManager.Instance.RetrievePostedForSite(SiteHelperObject.SiteName, this.CurrentMonth, this.CurrentYear, limit);
            }
            else
            {
                // With no tag in the URL, CurrentTag's value is passed on unchanged.
                posts = BlogPostManager.Instance.RetrievePostedForSite(SiteHelperObject.SiteName, this.CurrentTag, limit);
            }
            listBlogPosts1.DataSource = posts;
            listBlogPosts1.DataBind();
        }        

        TagCloud1.DataSource = TagManager.Instance.GetUsageForBlog(SiteHelperObject.SiteName);
        TagCloud1.DataBind();
        
        MonthList1.DataSource = BlogPostManager.Instance.GetStats(SiteHelperObject.SiteName);
        MonthList1.DataBind();

        viewBlogPost1.Visible = post != null;

        btnSubscribe.NavigateUrl = SiteHelperObject.BlogFeedURL;

        // posts is still null when a single post is shown, and it is handed over as is with the
        // count of 5.
        ListLatestBlogPosts1.DataSource = BlogPostManager.Instance.RetrieveLatest(SiteHelperObject.SiteName, 5, posts);
        ListLatestBlogPosts1.DataBind();
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // This comes after Page_Load has set viewBlogPost1.Visible, so the list appears only when
        // no single post is shown.
        listBlogPosts1.Visible = !viewBlogPost1.Visible;
    }

    public override IComponentManager ComponentManager
    {
        get { return BlogPostManager.Instance; }
    }

    protected override bool IsCurrentRequestAuthorized()
    {
        // This short-circuits, so authentication is checked only for sites that require login.
        return (!SiteHelperObject.SiteObject.RequiresLogin()) || SecurityHelper.IsCurrentRequestAuthenticated();
    }
}
