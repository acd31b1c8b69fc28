/*
 * Base classes for user controls that host a TinyMCE text area. Just before rendering, they write
 * a comma-joined list of stylesheet URLs and the browser language onto the text area as
 * attributes. Subclasses supply the text area and say whether stylesheets should be linked.
 * GetCssFilePaths builds the list from the current site's template, or from the root site template
 * when there is no current site, and adds an editor fixes stylesheet. The site subclass adds a
 * site helper that is fetched once and a subscription check for PayPal.
 */
using System;
using System.Linq;
using System.Web.UI;

using MediaLibrarian.WebCode.Resources;
using MediaLibrarianCore.Helpers;
using Moxiecode.TinyMCE.Web;

/// <summary>
/// UserControl base for user controls that host a TextArea control.  This will manage the programmatic
/// assignment of file paths for the tinyMCE toolbar.  
/// </summary>
public abstract class HtmlEditorUserControl : UserControl
{
    /// <summary>
    /// Separator used to join the stylesheet URLs into one attribute value, so two paths become
    /// "a.css,b.css".
    /// </summary>
    public const string CssFilePathDelimiter = ",";

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        if(LinkCssFiles)
        {
            var cssPaths = GetCssFilePaths();
            this.TextAreaControl.Attributes.Add(TinyMCEStrings.CSSFilePath,
                                            TextHelper.JoinString(cssPaths, CssFilePathDelimiter));
        }
        var browserLanguage = LocalizationHelper.GetTinyMCELanguage();
        if(!String.IsNullOrEmpty(browserLanguage))
            this.TextAreaControl.Attributes.Add(TinyMCEStrings.EditorLanguageFilePath, browserLanguage);
    }

    /// <summary>
    /// This will return the path to the CSS document we would like embedded inside the iframe for the WYSIWYG editor.
    /// By returning this as an array we can forward compatible and easily add multiple CSS file paths.
    /// </summary>
    /// <returns></returns>
    protected virtual String[] GetCssFilePaths()
    {
        var paths = new System.Collections.Generic.List<string>();
        var currentSite = SiteHelper.GetCurrentSiteObject();
        String[] siteCssFilePath;
        
        if (currentSite != null)
        {
            var siteTemplateName = currentSite.TemplateName;
            //if site template name is null or empty we should use default template name
            if (String.IsNullOrEmpty(siteTemplateName))
                siteTemplateName = TemplateHelper.DefaultTemplateName;

            siteCssFilePath = TemplateHelper.GetCssFilePathsForSiteTemplateCached(siteTemplateName);

            if (siteCssFilePath != null && siteCssFilePath.Length > 0)
            {                
                // Each physical file path is turned into a root-relative path against the
                // application's physical folder, then resolved to a URL the browser can load.
                paths.AddRange(
                    siteCssFilePath.Select(path => ResolveUrl(PathHelper.ConvertPhysicalPathToRootOperatorPath(path, Request.PhysicalApplicationPath))));
            }
        }
        else
        {   
            var rootCssFilePath = TemplateHelper.GetCssFilePathsForRootTemplateCached(ConfigHelper.RootSite.Template);
            if (rootCssFilePath != null)
            {
                paths.AddRange(
                    rootCssFilePath.Select(
                        path => ResolveUrl(PathHelper.ConvertPhysicalPathToRootOperatorPath(path, Request.PhysicalApplicationPath))));
            }
        }

        if (!paths.Any(s => s.Contains(TemplateHelper.DefaultTemplateName))) // don't reference it if template is default template, because it's already in default template
            paths.Add(ResolveUrl(URLs.Css.HtmlEditorFixesURL));
        return paths.ToArray();
    }

    protected abstract TextArea TextAreaControl { get; }

    protected abstract bool LinkCssFiles { get; }
}

public abstract class HtmlEditorUserControlForSite : HtmlEditorUserControl
{
    private SiteHelper _siteHelper;
    protected SiteHelper SiteHelperObject
    {
        // Reuses the hosting BasePage's helper when there is one, otherwise creates a new one;
        // either way it is stored in the field, so later reads on this control get the same
        // object.
        get { return _siteHelper ?? (_siteHelper = (Page is BasePage) ? ((BasePage)Page).SiteHelperObject : new SiteHelper()); }
    }

    protected bool SubscriptionIncludesPayPal
    {
        // The checks run in order and the first match wins: subscriptions disabled, a site with no
        // limits, a trial period, then the subscription level's IncludePayPal flag; a missing
        // level or flag counts as false.
        get
        {
            if (!ConfigHelper.Subscriptions.Enable) 
                return true;
            if (SiteHelperObject.SiteObject.SubscriptionNoLimits.GetValueOrDefault(false)) 
                return true;
            if (SiteHelperObject.SiteObject.IsOnSubscriptionTrailPeriod())
                return true;
            if (SiteHelperObject.SiteObject.HasValidSubscription())
            {
                var subscription = SiteHelperObject.SiteObject.SubscriptionLevelObject;
                if (subscription != null)
                    return subscription.IncludePayPal.GetValueOrDefault(false);
            }
            return false;
        }
    }
}
