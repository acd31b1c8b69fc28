/*
 * Page whose component manager is the FunFactManager singleton, and which is authorized only if
 * the site requires no login or the request is authenticated.
 */
using System;
using System.Web;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public partial class FunFacts_Default : BaseComponentPage, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    public override IComponentManager ComponentManager
    {
        get
        {
            return FunFactManager.Instance;
        }
    }

    protected override bool IsCurrentRequestAuthorized()
    {
        // Short-circuits, so authentication is checked only when the site requires login.
        return !SiteHelperObject.SiteObject.RequiresLogin() || SecurityHelper.IsCurrentRequestAuthenticated();
    }
}
