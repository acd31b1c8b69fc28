/*
 * Abstract page type, built on BasePage, that exposes the page's WebPartManager and adds a license
 * validation for its own type.
 */
using System.Web.UI.WebControls.WebParts;

using System.ComponentModel;
using System.Web;

[System.ComponentModel.LicenseProvider(typeof(PageLicenseProvider))]
public abstract class BasePageWithWidgets : BasePage
{
    /// <summary>
    /// WebPartManager used for page.
    /// </summary>
    public WebPartManager WebPartManagerControl
    {
        get { return WebPartManager.GetCurrentWebPartManager(this); }
    }

    protected BasePageWithWidgets()
    {
        // The BasePage constructor runs first and validates BasePage, so constructing this type
        // performs two license validations.
        System.ComponentModel.LicenseManager.Validate(typeof(BasePageWithWidgets));
    }
}
