using System;

public partial class Controls_Media_singleThumb : MediaLibrarian.WebCode.InstanceBoundUserControl<MediaLibrarianCore.Media, Guid>
{
    /// <summary>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Image imgThumb;

    /// <summary>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.HyperLink hlThumb;

    protected new ProfileCommon Profile
    {
        get
        {
            return ((ProfileCommon)(this.Context.Profile));
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Width and Height size only the image; the link wraps it and takes no size of its own.
    /// </summary>
    public global::System.Web.UI.WebControls.Unit Width
    {
        get{ return imgThumb.Width;}
        set { imgThumb.Width = value; }
    }

    public global::System.Web.UI.WebControls.Unit Height
    {
        get { return imgThumb.Height; }
        set { imgThumb.Height = value; }
    }

    protected override void FillControlsFromInstance(MediaLibrarianCore.Media instance)
    {
        // A null instance hides the link but still shows the image, leaving a placeholder.
        if (instance == null){
            ClearControl();
            return;
        }

        var siteHelper = new MediaLibrarianCore.Helpers.SiteHelper(instance.SiteName);
        // The thumbnail path is resolved relative to this control, so a path relative to the
        // application root works wherever the control is placed.
        imgThumb.ImageUrl = MediaLibrarianCore.Helpers.URLs.ResolveMediaFilePath(instance.ThumbnailFilePath, this);
        // The link format comes from the item's own site, so each item links to the media page of
        // the site it belongs to.
        hlThumb.NavigateUrl = string.Format(siteHelper.MediaPageWithParameter, instance.MediaID);
    }

    public virtual bool IsEmpty
    {
        get
        {
            // DataKey equal to Guid.Empty means no item is bound.
            return DataKey.Equals(Guid.Empty);
        }
    }

    public override void ClearControl()
    {
        hlThumb.Visible = false;
        // Leave the image alone so we can use it as a placeholder field for
        //data entry
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
