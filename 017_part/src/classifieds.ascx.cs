/*
 * Shows unexpired classified ads for the current site as a web-part widget, newest first. During
 * pre-render it builds a filter on expiration date and site name, requests a page of ads sized by
 * Number from ClassifiedManager, and binds the result to the embedded list control. The title
 * falls back to a translated text built around the component name.
 */
using System;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;
using System.Text;
using System.Globalization;

public class Widgets_Classifieds : WidgetUserControl, IWebPart
{
    protected Controls_Classifieds_listClassifiedsSimple ListClassifiedsSimple1;

    protected ProfileCommon Profile => (ProfileCommon)Context.Profile;
    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    private int _number;

    /// <summary>
    /// Each user can personalize Number through the referenced dropdown editor, so different users
    /// can see different list lengths.
    /// </summary>
    [WebBrowsable]
    [zalnoRo.WebControls.WebParts.WebEditor("~/Widgets/PropertyEditors/ddNumber.ascx", 20)]
    [Personalizable(PersonalizationScope.User)]
    [LocalizedWebDisplayName("HowMany_Text")]
    public int Number
    {
        get
        {
            // A stored value of zero or less, such as an unset field, falls back to the configured
            // default count.
            if (_number > 0) return _number;
            return ConfigHelper.DefaultNumberOfClassifieds;
        }
        set { _number = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        int num = 0;
        StringBuilder whereCondition = new StringBuilder();
        // The date filter is a yyyyMMdd literal, which the database reads the same way whatever
        // the server's culture; an ad expiring today still shows because the comparison is
        // inclusive.
        whereCondition.AppendFormat(CultureInfo.InvariantCulture, "ExpirationDate >= '{0:yyyyMMdd}'", DateTime.Now);
        // Doubling single quotes keeps the site name inside the SQL literal, so O'Hare becomes
        // O''Hare, and a null site name is treated as empty.
        whereCondition.AppendFormat(" AND SiteName = '{0}'", (SiteHelperObject.SiteName ?? string.Empty).Replace("'", "''"));

        // Sorting on CreatedTime descending puts the most recently created ads first.
        ListClassifiedsSimple1.DataSource = ClassifiedManager.Instance.RetrievePage(whereCondition.ToString(), "CreatedTime DESC", Number, 0, ref num);
        ListClassifiedsSimple1.DataBind();
    }

    private string _description;
    private string _title;
    private string _subtitle;
    private string _titleIconImageUrl;
    private string _titleUrl;
    private string _catalogIconImageUrl;

    public string Description
    {
        get { return _description; }
        set { _description = value; }
    }

    public string Title
    {
        get
        {
            // A null or empty stored title gives way to the translated Text_My format, with the
            // component name filling its placeholder.
            if (!string.IsNullOrEmpty(_title)) return _title;
            return string.Format(TH.Translate(this, "Text_My"), ClassifiedManager.Instance.GetComponentName(SiteHelperObject));
        }
        set { _title = value; }
    }

    public string Subtitle
    {
        get { return _subtitle; }
        set { _subtitle = value; }
    }

    public string TitleIconImageUrl
    {
        get { return _titleIconImageUrl; }
        set { _titleIconImageUrl = value; }
    }

    public string TitleUrl
    {
        get { return _titleUrl; }
        set { _titleUrl = value; }
    }

    public string CatalogIconImageUrl
    {
        get { return _catalogIconImageUrl; }
        set { _catalogIconImageUrl = value; }
    }
}
