/*
 * Renders a web part that lists announcements through the child ListAnnouncements1 control. On
 * every pre-render it asks AnnouncementManager.Instance.RetrieveForNotHiddenSites for Number items
 * and binds the result to that list. Number is personalizable and edited through the ddNumber
 * property editor; unset or non-positive values fall back to the configured default. The remaining
 * IWebPart properties are plain backing fields, except Title, which falls back to a component name
 * when empty.
 */
using System.Linq;
using System.Web.UI.WebControls.WebParts;
using zalnoRo.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
public class Widgets_Announcements : WidgetUserControl, IWebPart
{
    /// <summary>
    /// ListAnnouncements1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::Controls_Announcement_listAnnouncements ListAnnouncements1;

    /// <summary>
    /// Zero means the count was never set, so Number reports the configured default instead.
    /// </summary>
    private int _number = 0;

    private string _description;
    private string _title;
    private string _subtitle;

    private string _titleIconImageUrl;

    private string _titleUrl;

    private string _catalogIconImageUrl;

    protected new global::ProfileCommon Profile
    {
        get
        {
            return ((global::ProfileCommon)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Gets the System.Web.HttpApplication instance for the current Web request.
    /// </summary>
    /// <returns>
    /// The current HttpApplication object, cast to the type of ASP.global_asax, which
    /// is derived from the System.Web.HttpApplication object..
    /// </returns>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    [WebBrowsable()]
    [WebEditor("~/Widgets/PropertyEditors/ddNumber.ascx")]
    [Personalizable(true)]
    [LocalizedWebDisplayName("HowMany_Text")]
    public int Number
    {
        get
        {
            // Any value of zero or below, such as -3, falls through to
            // ConfigHelper.DefaultNumberOfAnnouncements, so the stored value is never used as a
            // count unless it is positive.
            if (_number > 0)
            {
                return _number;
            }
            return MediaLibrarianCore.Helpers.ConfigHelper.DefaultNumberOfAnnouncements;
        }
        set { this._number = value; }
    }

    protected void Page_Load(object sender, System.EventArgs e)
    {

    }

    protected override void OnPreRender(System.EventArgs e)
    {
        base.OnPreRender(e);
        // Runs on every request, postbacks included, so the list is rebuilt each time from the
        // current Number rather than from view state.
        ListAnnouncements1.DataSource =
            AnnouncementManager.Instance.RetrieveForNotHiddenSites(Number);
        ListAnnouncements1.DataBind();
    }

    #region IWebPart Members

    public string Description
    {
        get
        {
            return _description;
        }
        set { this._description = value; }
    }

    public string Title
    {
        get
        {
            // A null or empty title falls back to the name AnnouncementManager gives for
            // SiteHelperObject, so an unset title is never shown blank.
            if (!string.IsNullOrEmpty(_title))
            {
                return _title;
            }
            return AnnouncementManager.Instance.GetComponentName(SiteHelperObject);
        }
        set { this._title = value; }
    }

    public string Subtitle
    {
        get
        {
            return _subtitle;
        }
        set { this._subtitle = value; }
    }

    public string TitleIconImageUrl
    {
        get
        {
            return _titleIconImageUrl;
        }
        set { this._titleIconImageUrl = value; }
    }

    public string TitleUrl
    {
        get
        {
            return _titleUrl;
        }
        set { this._titleUrl = value; }
    }

    public string CatalogIconImageUrl
    {
        get
        {
            return _catalogIconImageUrl;
        }
        set { this._catalogIconImageUrl = value; }
    }

    #endregion
}
