/*
 * User control for a menu that data-binds on the first request only and supplies helpers for its
 * markup: translated form-link text, a highlight class for the link matching the current page, and
 * visibility checks for classifieds and SEO links.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public partial class Controls_Menu : BaseUserControl
{
  protected void Page_Load(object sender, EventArgs e)
  {
    if (IsPostBack) return;
    DataBind();
  }

  protected string GetFormHyperlinkText()
  {
    return string.Format(TH.Translate(this, "Text_ManageForm"),
                        FormManager.Instance.GetComponentName(SiteHelperObject));
  }

  protected string GetFormHyperlinkTooltip()
  {
    return string.Format(TH.Translate(this, "Text_ClickHereToManageForm"),
                        FormManager.Instance.GetComponentName(SiteHelperObject));
  }

  protected string GetCssClass(string linkUrl)
  {
    // A null or empty link never gets the highlight class.
    if (string.IsNullOrEmpty(linkUrl)) return string.Empty;
    var url = Request.RawUrl;
    url = URLs.RemoveQueryString(url);
    url = url.ToLowerInvariant();

    // normalize
    linkUrl = ResolveUrl(linkUrl);
    linkUrl = linkUrl.ToLowerInvariant();

    return linkUrl == url ? "selectedMenuItem" : "";
  }

  protected bool ManageClassifiedsVisible()
  {
    // A null hidden flag counts as not hidden.
    var isHidden = SiteHelperObject.SiteObject.IsHidden.GetValueOrDefault(false);
    return ConfigHelper.Classifieds.Enable && !isHidden;
  }

  protected bool SEOVisible()
  {
    var isPublic = SiteHelperObject.SiteObject.IsEntireSitePublic;
    var isProtected = SiteHelperObject.SiteObject.RequiresRegistrationOrDefault;
    // All three conditions must hold for the link to show.
    return ConfigHelper.SEO.AllowForPublicSites && isPublic && !isProtected;
  }
}
