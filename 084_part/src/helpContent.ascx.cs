using System.Collections.ObjectModel;
using System.Web.UI;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;

/// <summary>
/// User control for the help section: a topic list plus one content area that shows a video, a
/// topic or the welcome page, in that order of preference.
/// </summary>
public class Controls_helpContent : UserControl
{
    protected ProfileCommon Profile
    {
        get
        {
            return ((ProfileCommon) (this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax) (this.Context.ApplicationInstance));
        }
    }
    
    protected global::System.Web.UI.WebControls.HyperLink hlHome;
    
    protected global::System.Web.UI.WebControls.Repeater rptHelpTopics;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divContent;
    
    protected global::System.Web.UI.WebControls.PlaceHolder phTitle;
    
    protected global::System.Web.UI.WebControls.PlaceHolder phContent;
    
    protected global::System.Web.UI.WebControls.Literal litVideos;
    
    protected global::System.Web.UI.WebControls.Repeater rptVideos;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divVideos;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMain;
    
    /// <summary>
    /// This will hide main Help Content Table which contains Help Topic List
    /// </summary>
    private bool _hideHelpContentTable;
    
    private global::System.Collections.ObjectModel.Collection<global::HelpTopic> _dataSource;
    
    /// <summary>
    /// Help Topic to display (if not set then grab it from State)
    /// </summary>
    private global::HelpTopic _helpTopic;
    
    /// <summary>
    /// Help video to display (if not set then grab it from State)
    /// </summary>
    private global::HelpVideo _helpVideo;
    
    public bool HideHelpContentTable
    {
        get
        {
            return this._hideHelpContentTable;
        }
        set
        {
            this._hideHelpContentTable = value;
        }
    }
    
    public global::System.Collections.ObjectModel.Collection<global::HelpTopic> DataSource
    {
        get
        {
            return this._dataSource;
        }
        set
        {
            this._dataSource = value;
        }
    }
    
    public global::HelpTopic HelpTopic
    {
        get
        {
            return this._helpTopic;
        }
        set
        {
            this._helpTopic = value;
        }
    }
    
    public global::HelpVideo HelpVideo
    {
        get
        {
            return this._helpVideo;
        }
        set
        {
            this._helpVideo = value;
        }
    }
    
    /// <summary>
    /// A topic set on the property takes precedence; only when it is null is the state consulted.
    /// </summary>
    protected HelpTopic GetCurrentHelpTopic()
    {
        if ((this.HelpTopic == null))
        {
            HelpTopic helpTopic = StateHelper.GetCurrentHelpTopic();
            return helpTopic;
        }
        else
        {
            return this.HelpTopic;
        }
    }
    
    /// <summary>
    /// A video set on the property takes precedence; only when it is null is the state consulted.
    /// </summary>
    protected HelpVideo GetCurrentHelpVideo()
    {
        if ((this.HelpVideo == null))
        {
            HelpVideo helpVideo = StateHelper.GetCurrentHelpVideo();
            return helpVideo;
        }
        else
        {
            return this.HelpVideo;
        }
    }
    
    /// <summary>
    /// Content is built during data binding, so nothing appears until the host calls DataBind;
    /// binding twice would add the title and content controls a second time.
    /// </summary>
    protected override void OnDataBinding(System.EventArgs e)
    {
        base.OnDataBinding(e);
        // The home link and topic list are bound only when the list will be shown, since
        // OnPreRender hides it otherwise.
        if ((this.HideHelpContentTable == false))
        {
            this.hlHome.DataBind();
            this.bindHelpTopics();
        }
        // A current video wins over a current topic, so a video request never shows its parent
        // topic's text.
        HelpVideo helpVideo = this.GetCurrentHelpVideo();
        if ((helpVideo != null))
        {
            this.DisplayHelpVideo(helpVideo);
        }
        else
        {
            HelpTopic helpTopic = this.GetCurrentHelpTopic();
            if ((helpTopic != null))
            {
                this.DisplayHelpTopic(helpTopic);
            }
            else
            {
                this.DisplayHelpFrontPage();
            }
        }
    }
    
    protected void Page_Load(object sender, System.EventArgs e)
    {
    }
    
    private void bindHelpTopics()
    {
        // A null DataSource binds the repeater to nothing, leaving the topic list empty.
        this.rptHelpTopics.DataSource = this.DataSource;
        this.rptHelpTopics.DataBind();
    }
    
    /// <summary>
    /// Comparison ignores case, so "Intro" and "intro" both mark the button as selected; a null ID
    /// matches only when the current ID is also null.
    /// </summary>
    protected string GetBtnHelpTopicCssClass(string helpTopicID)
    {
        if ((string.Compare(helpTopicID, StateHelper.GetCurrentHelpTopicID(), true) != 0))
        {
            return "";
        }
        else
        {
            return "contentSelected";
        }
    }
    
    /// <summary>
    /// Videos are matched by title, not ID, ignoring case; two videos sharing a title would both be
    /// marked selected.
    /// </summary>
    protected string GetBtnVideoCssClass(string videoTitle)
    {
        if ((string.Compare(videoTitle, StateHelper.GetCurrentVideoTitle(), true) != 0))
        {
            return "";
        }
        else
        {
            return "contentSelected";
        }
    }
    
    /// <summary>
    /// Display given help topic and topic's videos.
    /// </summary>
    /// <param name="helpTopic"></param>
    private void DisplayHelpTopic(HelpTopic helpTopic)
    {
        // param check
        if ((helpTopic == null))
        {
            throw new System.ArgumentNullException("helpTopic");
        }
        // set content
        this.phContent.Controls.Add(new System.Web.UI.LiteralControl(helpTopic.Content));
        // set title
        this.phTitle.Controls.Add(new System.Web.UI.LiteralControl(helpTopic.Title));
        // anchor specified?
        if ((string.IsNullOrWhiteSpace(helpTopic.Anchor) == false))
        {
            this.moveToAnchor(helpTopic.Anchor);
        }
        // will we display videos column?
        Collection<HelpVideo> videos = HelpManager.Instance.ExtractVideos(new HelpTopic[] {
                    helpTopic});
        // A null or empty result hides the video column rather than showing an empty list.
        bool displayVideos = ((videos != null) 
                    && (0 < videos.Count));
        // Visibility is set before binding so a topic without videos leaves no stale column from
        // markup defaults.
        this.divVideos.Visible = displayVideos;
        // videos should be displayed and there are some videos is specified helpTopic?
        if (displayVideos)
        {
            this.rptVideos.DataSource = videos;
            this.rptVideos.DataBind();
        }
    }

    /// <summary>
    /// Move to given anchor within this page.
    /// </summary>
    /// <param name="anchor"></param>
    private void moveToAnchor(string anchor)
    {
        // generate js code to scroll to given anchor
        string js = string.Format("window.location.href = '#{0}'", anchor);
        // The key includes the anchor, so registering the same anchor twice in one request yields
        // one script, while different anchors each get their own.
        System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), 
                    "moveToAnchor" + anchor, js, true);
    }
    
    /// <summary>
    /// Display help video from given helpVideo.
    /// 
    /// This may also display other videos related to current video's 
    /// parent help topic.
    /// </summary>
    /// <param name="helpVideo"></param>
    private void DisplayHelpVideo(HelpVideo helpVideo)
    {
        // param check
        if ((helpVideo == null))
        {
            throw new System.ArgumentNullException("helpVideo");
        }
        // set header
        this.phTitle.Controls.Add(new System.Web.UI.LiteralControl(helpVideo.Title));
        // and the video
        this.phContent.Controls.Add(new System.Web.UI.LiteralControl(helpVideo.DisplayHtml));
        // now display other videos except this one
        HelpTopic currentTopic = HelpManager.Instance.GetHelpTopic(helpVideo.ParentHelpTopicID);
        // With no parent topic found, the video column keeps whatever visibility the markup gives
        // it.
        if ((currentTopic != null))
        {
            Collection<HelpVideo> videos = HelpManager.Instance.ExtractVideosExcept(currentTopic, helpVideo);
            bool displayVideos = ((videos != null) 
                        && (0 < videos.Count));
            this.divVideos.Visible = displayVideos;
            // videos should be displayed and there are some videos is specified helpTopic?
            if (displayVideos)
            {
                // The translated text is a format string whose {0} receives the parent topic's
                // title.
                this.litVideos.Text = string.Format(MediaLibrarianCore.TH.Translate(this, "Text_OtherVideosAbout"), currentTopic.Title);
                this.rptVideos.DataSource = videos;
                this.rptVideos.DataBind();
            }
        }
    }
    
    /// <summary>
    /// Display help frontpage (welcome page).
    /// </summary>
    private void DisplayHelpFrontPage()
    {
        // Loaded on demand so the welcome control exists only when neither a video nor a topic is
        // current.
        UserControls.HelpFrontPage front = ((UserControls.HelpFrontPage) (this.LoadControl("~/Controls/Help/helpFrontPage.ascx")));
        front.DataSource = this.DataSource;
        front.DataBind();
        // add it to the placeholder
        this.phContent.Controls.Add(front);;
        // display no videos
        this.divVideos.Visible = false;
    }
    
    protected override void OnPreRender(System.EventArgs e)
    {
        base.OnPreRender(e);
        // hide content table??
        this.divContent.Visible = (this.HideHelpContentTable == false);
        // if no content is displayed then expand the main block to full width
        if ((this.divContent.Visible == false))
        {
            // Without the topic list, the zero left margin lets the main block take the full
            // width.
            this.divMain.Style.Add("margin-left", "0");
        }
    }
}
