/*
 * Lists the current site's classified ads in an editable grid. It reuses the shared edit-grid base
 * and supplies the classified manager, the edit control path and translated texts. The base class
 * calls GetWhereExpression to filter rows by site, expiry and the search box text. Before
 * rendering, the Comments column is hidden unless configuration allows comments.
 */
using System.Text;
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;

using MediaLibrarianWeb.CustomWebControls;

public class Controls_gridClassifieds : BaseEditGridView<Classified, Guid> {

  protected GridViewEx GridView1;

  protected ProfileCommon Profile {
    get {
      return (ProfileCommon) Context.Profile;
    }
  }


  protected ASP.global_asax ApplicationInstance {
    get {
      return (ASP.global_asax) Context.ApplicationInstance;
    }
  }


  protected override ORMapperBasedManager<Classified, Guid> Manager {
    get {
      return ClassifiedManager.Instance;
    }
  }


  public override string EditUserControlPath {
    get {
      return URLs.Controls.EditClassifiedControlURL;
    }
  }


  public override string DataObjectName {
    get {
      return ClassifiedManager.Instance.GetComponentName(SiteHelperObject);
    }
  }

  public override string NoObjectsFoundText {
    get {
      return string.Format(TH.Translate(this, "Text_No"), ClassifiedManager.Instance.GetComponentName(SiteHelperObject));
    }
  }

  public override string FindObjectsText {
    get {
      return string.Format(TH.Translate(this, "Text_Find"), ClassifiedManager.Instance.GetComponentName(SiteHelperObject));
    }
  }

  public override string AddNewObjectText {
    get {
      return string.Format(TH.Translate(this, "Text_AddNew"), ClassifiedManager.Instance.GetComponentName(SiteHelperObject));
    }
  }
  
  /// <summary>
  /// Single quotes are doubled before being put inside the quoted literals, so a value like O'Brien
  /// becomes O''Brien.
  /// </summary>
  protected override string GetWhereExpression() {
    StringBuilder builder = new StringBuilder();
    
    // A null site name becomes an empty string. The current date is written as an eight-digit
    // year-month-day string in invariant culture, so the comparison does not depend on the
    // server's locale.
    builder.AppendFormat("SiteName = '{0}' AND ExpirationDate >= '{1}'", (SiteHelperObject.SiteName ?? string.Empty).Replace("'", "''"), DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture));

    // An empty search box adds no clause, so every unexpired ad of the site is listed.
    if (SearchBox.Text.Length > 0) {
      string searchText = SearchBox.Text.Replace("'", "''");
      builder.AppendFormat(" AND (Title LIKE '%{0}%' OR Description LIKE '%{0}%')", searchText);
    }

    return builder.ToString();
  }

  protected void Page_Load(object sender, EventArgs e) { }

  protected override void OnPreRender(EventArgs e) {
    base.OnPreRender(e);

    // This is checked on each request after the base pre-render, so the column follows the current
    // configuration setting.
    if (!ConfigHelper.Classifieds.AllowComments) {
      HideColumn("Comments");
    }
  }
}
