using System;
using System.Web;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Serves a member site's pages at "~/{SiteName}/{page}": rewrites the request to the page at
    /// the application root (the site's home to Default.aspx) and keeps the site name for
    /// SiteHelper. Request.RawUrl keeps the site folder.
    /// </summary>
    public class SiteUrlModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.BeginRequest += new EventHandler(this.application_BeginRequest);
        }

        public void Dispose()
        {
        }

        private void application_BeginRequest(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            string pathInSite;
            string siteName = SiteHelper.ExtractSiteNameFromPath(context.Request.AppRelativeCurrentExecutionFilePath, out pathInSite);
            if (siteName == null)
                return;

            context.Items[SiteHelper.ContextSiteName] = siteName;
            if (pathInSite == "~/")
                pathInSite = "~/Default.aspx";
            context.RewritePath(pathInSite, context.Request.PathInfo, context.Request.QueryString.ToString());
        }
    }
}
