/*
 * Gives user controls a lazily obtained SiteHelper, sharing the hosting page's helper when the
 * page is a BasePage and otherwise creating a separate one.
 */
using System.Web.UI;
using MediaLibrarianCore.Helpers;

public abstract class BaseUserControl : UserControl
{
    private SiteHelper _siteHelper;
    protected SiteHelper SiteHelperObject
    {
        get
        {
            // The helper is resolved only on the first access, and every later access returns the
            // cached helper.
            if (_siteHelper == null)
            if (Page is BasePage)
                _siteHelper = ((BasePage) Page).SiteHelperObject;
            else
                _siteHelper = new SiteHelper();
            return _siteHelper;
        }
    }
}
