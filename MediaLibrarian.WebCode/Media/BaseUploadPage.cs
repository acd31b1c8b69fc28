using System;
using System.Security;
using System.Web;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;

/// <summary>
/// Base of the pages where a site's admins upload media: the limits of the site's subscription
/// level on the number of media and on the storage, the gauges that show them, and the size
/// choices of the pictures.
/// </summary>
public abstract class BaseUploadPage : BaseComponentAdminPage
{
    public abstract InlineMessageUserControl InlineMessageControl { get; }

    public abstract GaugesForUploadUserControl GaugesForUploadControl { get; }

    public override IComponentManager ComponentManager
    {
        get { return MediaManager.Instance; }
    }

    /// <summary>
    /// Whether the application runs with at least high trust (it may read the posted files while
    /// they come in and load libraries).
    /// </summary>
    protected bool IsCurrentTrustLevelHigh
    {
        get
        {
            try
            {
                new AspNetHostingPermission(AspNetHostingPermissionLevel.High).Demand();
                return true;
            }
            catch (SecurityException)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The limits apply only while subscriptions are enabled and the site has them.
    /// </summary>
    private SubscriptionLevel getLimitingSubscriptionLevel()
    {
        if (!MediaLibrarianCore.Helpers.ConfigHelper.Subscriptions.Enable || SiteHelperObject.SiteObject.SubscriptionNoLimits.GetValueOrDefault(false))
            return null;
        return SiteHelperObject.SiteObject.SubscriptionLevelObject;
    }

    protected int GetStartMediaCountValue()
    {
        return MediaManager.Instance.GetNumberOfMediaForSite(SiteHelperObject.SiteName);
    }

    /// <summary>
    /// The most media the site may hold; null for no limit.
    /// </summary>
    protected int? GetMaximumMediaValue()
    {
        SubscriptionLevel level = getLimitingSubscriptionLevel();
        return level == null ? null : level.NumberOfMedia;
    }

    /// <summary>
    /// The storage the site's media use, in whole MB.
    /// </summary>
    protected int GetStartStorageSizeValue()
    {
        return (int)Math.Round(MediaManager.Instance.GetAllMediaSizeInMB(SiteHelperObject.SiteName));
    }

    /// <summary>
    /// The storage the site may use, in MB; null for no limit.
    /// </summary>
    protected int? GetMaximumStorageSizeValue()
    {
        SubscriptionLevel level = getLimitingSubscriptionLevel();
        return level == null ? null : level.QuotaInMB;
    }

    protected void HandleTooManyFiles()
    {
        InlineMessageControl.Type = InlineMessageType.Error;
        InlineMessageControl.Append(TH.Translate("CommonStrings", "Error_TooManyMediaFiles"));
        UpdateGauges();
    }

    protected void HandleStorageExceeded()
    {
        InlineMessageControl.Type = InlineMessageType.Error;
        InlineMessageControl.Append(TH.Translate("CommonStrings", "Error_StorageExceeded"));
        UpdateGauges();
    }

    protected void UpdateGauges()
    {
        GaugesForUploadControl.DataSource = SiteHelperObject.SiteObject;
        GaugesForUploadControl.DataBind();
    }

    /// <summary>
    /// The width and height of the selected size ("800x600"); the defaults when nothing or no
    /// size is selected.
    /// </summary>
    protected void GetImageSizeFromDropDown(DropDownList dropDown, int defaultWidth, int defaultHeight, out int width, out int height)
    {
        width = defaultWidth;
        height = defaultHeight;
        if (dropDown == null || String.IsNullOrEmpty(dropDown.SelectedValue))
            return;
        string[] size = dropDown.SelectedValue.Split('x');
        int selectedWidth, selectedHeight;
        if (size.Length == 2 && Int32.TryParse(size[0], out selectedWidth) && Int32.TryParse(size[1], out selectedHeight))
        {
            width = selectedWidth;
            height = selectedHeight;
        }
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        if (!IsPostBack)
            UpdateGauges();
    }
}
