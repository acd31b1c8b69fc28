/*
 * Builds a tools menu user control. On the first load it points the profile, members,
 * change-password and login links at URLs from the site helper and runs data binding on the help
 * and find-others links. Before rendering, it marks the admin or change-password link that points
 * at the current page with a selected CSS class. It then shows either the authenticated section or
 * the login link, and shows admin links only to admins. On logout it adjusts the
 * forms-authentication cookie in the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Core = MediaLibrarianCore;
using System.Web.Profile;
using zalnoRo.WebControls;

public class _template_Tools : BaseUserControl
{
    #region Protected fields
    protected LoginName LoginName1;
    protected HyperLink hlProfile;
    protected HyperLink hlMembers;
    protected HyperLink hlFindOthers;
    protected RemoteWindowLink hlHelp;
    protected Controls_feedbackLink FeedBackLink1;
    protected PlaceHolder phAdmin;
    protected HyperLink hlChangePassword;
    protected LoginStatus hlLogOut;
    protected PlaceHolder phAuthenticated;
    protected HyperLink hlLogin; 
    #endregion

    #region Protected properties
    protected new ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)Context.Profile;
        }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    } 
    #endregion

    #region Events handling
    protected void Page_Load(object sender, EventArgs e)
    {
        // Link URLs are set only on the first request, and postbacks skip this block.
        if (IsPostBack) return;

        var helper = SiteHelperObject;
        hlProfile.NavigateUrl = helper.ProfileURL;
        hlMembers.NavigateUrl = helper.MembersURL;
        hlChangePassword.NavigateUrl = helper.ChangePasswordURL;
        hlLogin.NavigateUrl = helper.LoginURL;

        hlHelp.DataBind();
        hlFindOthers.DataBind();
    }

    protected override void OnPreRender (EventArgs e)
    {
        base.OnPreRender(e);

        // Only HyperLinks that are direct children of phAdmin, plus the change-password link, take
        // part in highlighting, and highlighting runs even when phAdmin is hidden below.
        var links = new List<HyperLink>();
        //Get all the hyper link for the admin tools
        links.AddRange(phAdmin.Controls.OfType<HyperLink>());
        links.Add(hlChangePassword);

        //Process CssClass for the link and controls in place holder
        assignCurrentCssClass(links);

        //authentication
        bool isAutenthecated = SecurityHelper.IsCurrentRequestAuthenticated();
        phAuthenticated.Visible = isAutenthecated;
        hlLogin.Visible = !isAutenthecated;
        phAdmin.Visible = SecurityHelper.IsCurrentUserAnAdmin();//Admin tools links
    }

    protected void LoginStatus_LoggedOut(object sender, EventArgs e)
    {
        var cookie = Response.Cookies[FormsAuthentication.FormsCookieName];
        if (cookie != null)
        {
            // Scopes the cookie to the current site's path, a slash followed by the site name.
            cookie.Path = "/" + Core.Helpers.SiteHelper.GetCurrentSiteName();
            cookie.Expires = DateTime.Now.AddYears(1);
        }
    }
    #endregion

    #region Private methods
    private void assignCurrentCssClass(IEnumerable<HyperLink> controls)
    {
        if (controls == null) throw new ArgumentNullException("controls");

        foreach (Control control in controls)
        {
            var link = (HyperLink)control;
            var url = getCurrentPath();
            var mylinks = getPathFromUrl(link.NavigateUrl);
            // Compared case-insensitively: with site name lib and request path
            // /tools/Members.aspx, the current path is /lib/tools/Members.aspx, which matches a
            // link resolving to /lib/tools/members.aspx?page=2 once its query string is dropped.
            if (string.Compare(url, mylinks, true) == 0)
            {
                var cssClass = "selectedToolsMenuItem"; 
                // An existing class is kept, and the selected class is appended after a space.
                link.CssClass = string.IsNullOrEmpty(link.CssClass) ? cssClass : (link.CssClass + " " + cssClass);
            }
        }
    }

    private string getPathFromUrl(string url)
    {
        // Resolves app-relative URLs before stripping the query string, so the result can be
        // compared with getCurrentPath.
        return Core.Helpers.URLs.RemoveQueryString(ResolveUrl(url));
    }

    private string getCurrentPath()
    {
        return string.Format("/{0}{1}", SiteHelperObject.SiteName, Request.Path);
    }
    
    #endregion
}
