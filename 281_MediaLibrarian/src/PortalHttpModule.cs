/*
 * Rewrites requests whose path continues past default.aspx or login.aspx, so the page itself
 * handles them with the trailing part as path info and the query string kept.
 */
using System;
using System.Web;

public class PortalHttpModule : IHttpModule
{
    #region IHttpModule Members

    public void Dispose()
    {

    }

    public void Init(HttpApplication httpApplication)
    {
        httpApplication.BeginRequest += new EventHandler(this.httpApplication_BeginRequest);
    }

    private void httpApplication_BeginRequest(Object sender, EventArgs e)
    {
        HttpApplication contextApplication = sender as HttpApplication;
        HttpContext context = contextApplication.Context;

        String file = context.Request.Path;
        int index = file.IndexOf(@"/default.aspx/", StringComparison.OrdinalIgnoreCase);

        if (index >= 0)
            context.RewritePath(file.Substring(0, index + 13), file.Substring(index + 13), context.Request.QueryString.ToString());

        // This check also runs on the path as first requested. The offset 11 is the length of
        // "/login.aspx".
        int index2 = file.IndexOf(@"/login.aspx/", StringComparison.OrdinalIgnoreCase);

        if (index2 >= 0)
            context.RewritePath(file.Substring(0, index2 + 11), file.Substring(index2 + 11), context.Request.QueryString.ToString());
    }
    #endregion
}
