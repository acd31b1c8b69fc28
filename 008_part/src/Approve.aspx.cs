/*
 * Lets the signed-in user approve their own account. On first load, Page_Load picks a view in this
 * order: no user, already approved, or a different site; otherwise it shows the user's details.
 * The approve button repeats the user and site checks, then calls SecurityHelper.ApproveUser and
 * shows the approved view. IsCurrentRequestAuthorized returns true for every request, so these
 * checks decide what the page shows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using System.Web.Security;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public partial class Approve : BasePage
{
    new protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    new protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // On postback Page_Load does nothing, and btnApprove_Click alone chooses the view.
        if (IsPostBack) return;

        var user = StateHelper.GetCurrentUserSecured();
        if (user == null)
        {
            MultiView1.SetActiveView(viewNoUser);
            return;
        }

        if (user.IsApproved)
        {
            MultiView1.SetActiveView(viewAlreadyApproved);
            return;
        }

        if (user.SiteName != SiteHelperObject.SiteName)
        {
            MultiView1.SetActiveView(viewNotAuthorized);
            return;
        }

        litUser.Text = user.UserName;
        litEmail.Text = user.Email;
        // Gender is nullable, and when it has no value the gender literal keeps its markup text.
        if (user.Gender != null)
            litGender.Text = EnumHelper.GetDescription(user.Gender.Value);

        litCountry.Text = user.Country;
    }
    protected void btnApprove_Click(object sender, EventArgs e)
    {
        // The user is fetched again on click rather than taken from the view chosen at load.
        var user = StateHelper.GetCurrentUserSecured();
        if (user == null)
        {
            MultiView1.SetActiveView(viewNoUser);
            return;
        }

        if (user.SiteName != SiteHelperObject.SiteName)
        {
            MultiView1.SetActiveView(viewNotAuthorized);
            return;
        }

        SecurityHelper.ApproveUser(user, SiteHelperObject);
        MultiView1.SetActiveView(viewApproved);
    }

    protected override bool IsCurrentRequestAuthorized()
    {
        return true;
    }
}
