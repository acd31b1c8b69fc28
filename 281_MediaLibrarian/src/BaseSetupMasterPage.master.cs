/*
 * Base master page for setup pages that checks the product license on construction and adds two
 * shared stylesheet links to the page head while the markup is parsed.
 */
#region

using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Licensing;
using MediaLibrarianCore.Helpers;

#endregion

[LicenseProvider(typeof(ProductLicenseProvider))]
public abstract class BaseSetupMasterPage : MasterPage
{
    protected BaseSetupMasterPage()
    {
        // Validate throws if no license can be granted, so Initialize only runs after a successful
        // check.
        LicenseManager.Validate(typeof(BaseSetupMasterPage));
        ProductLicenseProvider.Initialize();
    }

    protected override void AddParsedSubObject(object obj)
    {
        // Stylesheet links are added to the head before the base call, so they come after any
        // links the head already has.
        if (obj is HtmlHead)
        {
            var head = (HtmlHead) obj;
            var styleSheetLink = CreateStyleSheetLink(URLs.Css.CommonRootURL);
            head.Controls.Add(styleSheetLink);
            styleSheetLink = CreateStyleSheetLink(URLs.Css.SharedWithRootURL);
            head.Controls.Add(styleSheetLink);
        }
        base.AddParsedSubObject(obj);
    }

    protected HtmlGenericControl CreateStyleSheetLink(string cssFileUrl)
    {
        var cssLink = new HtmlGenericControl("link");
        cssLink.Attributes["rel"] = "stylesheet";
        cssLink.Attributes["type"] = "text/css";
        cssLink.Attributes["href"] = ResolveUrl(cssFileUrl);

        return cssLink;
    }
}
