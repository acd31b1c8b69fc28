/*
 * Lets the current user opt out of the site. On first load it shows the user's name and email, or
 * switches MultiView1 to view 2 when no user is found. The remove button looks the user up again,
 * calls SecurityHelper.OptOutUser with true and shows view 1. OnInit sets the header on every
 * request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using MediaLibrarian.WebCode;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;

public partial class OptOut : BasePage
{
    protected new ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }
    protected new ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        litHeader.Text = string.Format(TH.Translate(this, "Text_OptOutFromSite"), SiteHelperObject.SiteName);
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Fields are filled only on the first request, and a postback leaves them as they are.
        if (IsPostBack) return;
        User user = StateHelper.GetCurrentUser();

        if (user == null)
        {
            MultiView1.ActiveViewIndex = 2;
            return;
        }
        litUser.Text = user.UserName;
        litEmail.Text = user.Email;
        phOptOut.Visible = (user != null);
    }
    protected void btnRemoveMe_Click(object sender, EventArgs e)
    {
        var user = StateHelper.GetCurrentUser();
        // A missing user gets the same view 2 as on first load, and nothing is opted out.
        if (user == null)
        {
            MultiView1.ActiveViewIndex = 2;
            return;
        }
        SecurityHelper.OptOutUser(user, true);
        MultiView1.ActiveViewIndex = 1;
    }

    /// <summary>
    /// Returning true lets every visitor reach the page, so the null-user checks are what handle
    /// anonymous requests.
    /// </summary>
    protected override bool IsCurrentRequestAuthorized()
    {
        return true;
    }
}
