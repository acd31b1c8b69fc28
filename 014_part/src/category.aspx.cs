/*
 * Shows one media category: it takes the current category from state, falling back to the site's
 * latest one, and fills the title, creation time, editable description and thumbnails. Page_Load
 * and the slideshow click resolve the category the same way. The click handler fetches only that
 * category's pictures, sizes the popup panel from the first one, binds the slideshow and opens the
 * modal popup. Access is allowed on open sites and for authenticated requests, otherwise only for
 * public categories.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AjaxControlToolkit;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public class Category : BaseComponentPage
{
    protected Literal litCategoryTitle;
    protected Literal litCategoryCreated;
    protected LinkButton btnPreviewSlideshow;
    protected LinkButton btnModalOK;
    protected Controls_slideshow Slideshow1;
    protected Panel popupPanel;
    protected LinkButton btnDummy;
    protected ModalPopupExtender ModalPopupExtender1;
    protected UpdatePanel updatePanelSlideShow;
    protected Controls_jQuery_jEditable JEditable1;
    protected Controls_thumbnails Thumbnails1;
    protected Controls_emptyContent EmptyContent1;
    protected Controls_listMediaCategories ListMediaCategories1;

    #region properties

    protected ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)(Context.ApplicationInstance);
        }
    }
    #endregion

    /// <summary>
    /// Controls are filled only on the first request. If no category can be found, the method
    /// returns early and every control keeps its default content.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            MediaCategory category = StateHelper.GetCurrentMediaCategory();
            if (category == null)
                category = MediaCategoryManager.Instance.GetLatestMediaCategory(SiteHelperObject.SiteName);
            if (category == null)
                return;

            ListMediaCategories1.SelectedMediaCategory = category;
            this.litCategoryTitle.Text = category.Name;
            this.litCategoryCreated.Text = category.CreatedTime.ToString();
            this.JEditable1.Text = category.Description;
            this.JEditable1.ModelID = category.MediaCategoryID;
            //load media files
            this.Thumbnails1.DataSource = category.MediaList;
            this.Thumbnails1.DataBind();

            // The slideshow area appears only when at least one media item is a Picture, because
            // the slideshow is bound to pictures alone.
            this.updatePanelSlideShow.Visible = containsPicture(category.MediaList);
            this.EmptyContent1.Visible = category.MediaList.Count <= 0;
        }
    }

    /// <summary>
    /// The site-level check runs first. The current category's IsPublic flag is consulted only when
    /// that check fails, and a missing category is refused.
    /// </summary>
    protected override bool IsCurrentRequestAuthorized()
    {
        bool isPublicSiteOrAuthenticated = isPublicSiteOrRequestAuthenticated();
        if (isPublicSiteOrAuthenticated)
            return true;

        MediaCategory category = StateHelper.GetCurrentMediaCategory();
        return category != null && category.IsPublic;

    }

    private bool isPublicSiteOrRequestAuthenticated()
    {
        return SiteHelperObject.SiteObject.RequiresLogin() == false || SecurityHelper.IsCurrentRequestAuthenticated();
    }

    protected void btnPreviewSlideshow_Click(object sender, EventArgs e)
    {
        MediaCategory category = StateHelper.GetCurrentMediaCategory();
        if (category == null)
            category = MediaCategoryManager.Instance.GetLatestMediaCategory(SiteHelperObject.SiteName);
        if (category == null)
            return;
        // Both values go into quotes inside the query text, so only Picture items of this category
        // are returned.
        string criteria = string.Format("Type='{0}' AND MediaCategoryID='{1}'", MediaType.Picture, category.MediaCategoryID);
        IList<Media> mediaList = MediaManager.Instance.RetrieveQuery(criteria, null);
        // The panel is padded around the first picture's size. For example, 640x480 gives a
        // 650x560 panel, and an empty list gives 810x680.
        this.popupPanel.Width = GetMediaWidth(mediaList) + 10;
        this.popupPanel.Height = GetMediaHeight(mediaList) + 80;
        this.Slideshow1.SlideShowExtenderControl.AutoPlay = true;
        this.Slideshow1.DataSource = mediaList;
        this.Slideshow1.DataBind();
        this.ModalPopupExtender1.Show();


    }

    /// <summary>
    /// Only the first item's width is used, and the value is cast to short. The method returns 800
    /// when the list is empty or the width is null, and GetMediaHeight does the same with 600.
    /// </summary>
    public short GetMediaWidth(IList<Media> mediaList)
    {
        if (mediaList == null || mediaList.Count == 0)
            return 800;
        if (mediaList[0].Width == null)
            return 800;
        return (short)mediaList[0].Width;
    }

    public short GetMediaHeight(IList<Media> mediaList)
    {
        if (mediaList == null || mediaList.Count == 0)
            return 600;
        if (mediaList[0].Height == null)
            return 600;
        return (short)mediaList[0].Height;
    }

    /// <summary>
    /// The loop stops at the first Picture it finds.
    /// </summary>
    private bool containsPicture(IList<Media> mediaObjects)
    {
        if (mediaObjects == null || mediaObjects.Count == 0)
            return false;
        foreach (Media media in mediaObjects)
        {
            if (media.Type == MediaType.Picture)
                return true;
        }
        return false;
    }

    /// <summary>
    /// The page's component manager is the shared MediaManager instance.
    /// </summary>
    public override IComponentManager ComponentManager
    {
        get { return MediaLibrarianCore.MediaManager.Instance; }
    }
}
