/*
 * Adds stylesheet links, script includes and a compatibility meta tag to the page head while the
 * master page's markup is being parsed. When the parsed object is the head and the page is a
 * BaseRootPage, that page's settings decide which template stylesheets, help stylesheet, common
 * scripts and meta tag go in. Any parsed head always gets the two shared stylesheets last.
 * LinkCssFiles picks the template folder from configuration or from the page's template name, then
 * links every top-level .css file in it through CreateStyleSheetLink.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using System.IO;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

public abstract class BaseRootMasterPage : MasterPage
{
    /// <summary>
    /// Called for each child parsed from the markup, and only the HtmlHead case does any work. The
    /// base call at the end still adds every object, head included, to the control tree.
    /// </summary>
    protected override void AddParsedSubObject(object obj)
    {
        if (obj is HtmlHead)
        {
            HtmlHead headElement = (HtmlHead)obj;
            if (this.Page is BaseRootPage)
            {
                this.LinkCssFiles(headElement, ((BaseRootPage)this.Page).RootTemplateUsed);
                if (((BaseRootPage)this.Page).IncludeHelpCss)
                {
                    HtmlGenericControl styleSheetLink = CreateStyleSheetLink("~/Css/Help.css");
                    headElement.Controls.Add(styleSheetLink);
                }
            }
            if ((this.Page is BaseRootPage) && ((BaseRootPage)this.Page).IncludeCommonJavaScript)
            {
                ClientScriptHelper.RegisterCommonScriptInclude(this.Page);
                ClientScriptHelper.RegisterJQueryInclude(this.Page);
            }
            if ((this.Page is BaseRootPage) && ((BaseRootPage)this.Page).IE8Mode)
            {
                HtmlMeta metaTag = new HtmlMeta();
                metaTag.HttpEquiv = "X-UA-Compatible";
                metaTag.Content = "IE=EmulateIE7";
                // Inserted at index 0, so the meta tag comes before every link already added to
                // the head.
                headElement.Controls.AddAt(0, metaTag);
            }
            // These two links are added after the template and help stylesheets. Their rules
            // therefore come later in the cascade and win ties of equal specificity.
            HtmlGenericControl sslink = CreateStyleSheetLink(URLs.Css.CommonRootURL);
            headElement.Controls.Add(sslink);
            sslink = CreateStyleSheetLink(URLs.Css.SharedWithRootURL);
            headElement.Controls.Add(sslink);
        }
        base.AddParsedSubObject(obj);
    }

    /// <summary>
    /// Throws if the head is null, if the custom template folder is unusable, if the template name
    /// is empty or if the folder is missing. It returns quietly when the folder has no .css files.
    /// For a template named "Blue", vpath is the root template folder followed by "/Blue/".
    /// </summary>
    private void LinkCssFiles(HtmlHead htmlHead, string rootTemplateName)
    {
        if (htmlHead == null) throw new ArgumentNullException("htmlHead", "htmlHead must not be null");
        string vpath;
        if (ConfigHelper.RootSite.UseCustomTemplate)
        {
            if (TemplateHelper.DoesCustomizedRootThemeFolderExist(out vpath) == false)
            {
                throw new IOException(string.Format("acess error, {0} is NOT usable as the current Template", "Custom"));
            }
        }
        else
        {
            if (string.IsNullOrEmpty(rootTemplateName)) throw new ArgumentNullException("rootTemplateName", "rootTemplateName must not be null");
            vpath = string.Format("{0}/{1}/", URLs.RootTemplateFolder, rootTemplateName);
        }
        string absolutePath = HttpContext.Current.Server.MapPath(vpath);
        if (!Directory.Exists(absolutePath)) throw new IOException(string.Format("css Cannot be found, as Diectoy '{0}' does not exist", absolutePath));
        // Only files directly in the folder are linked; subfolders are ignored. Links follow the
        // order in which GetFiles returns the files.
        string[] cssFiles = Directory.GetFiles(absolutePath, "*.css", SearchOption.TopDirectoryOnly);
        if (cssFiles == null || cssFiles.Length == 0) return;
        foreach (string cssFile in cssFiles)
        {
            string relativeVirtualPath = PathHelper.ConvertPhysicalPathToRootOperatorPath(cssFile, Request.PhysicalApplicationPath);
            HtmlGenericControl styleSheetLink = CreateStyleSheetLink(relativeVirtualPath);
            htmlHead.Controls.Add(styleSheetLink);
        }

    }

    /// <summary>
    /// ResolveUrl turns "~/" paths into paths from the application root before they are written to
    /// href.
    /// </summary>
    protected HtmlGenericControl CreateStyleSheetLink(string cssFileUrl)
    {
        HtmlGenericControl styleSheetLink = new HtmlGenericControl("link");
        styleSheetLink.Attributes["type"] = "text/css";
        styleSheetLink.Attributes["rel"] = "stylesheet";
        styleSheetLink.Attributes["href"] = ResolveUrl(cssFileUrl);
        return styleSheetLink;
    }

}
