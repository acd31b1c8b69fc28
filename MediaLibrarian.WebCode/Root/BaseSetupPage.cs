using System;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// Represents base class for the pages of the root setup (~/Root/Setup).
    /// </summary>
    /// <remarks>
    /// Before the first setup has run anybody may open the setup pages (that is how the root admin
    /// password gets set); once it has run, only the authorized root admin may.
    /// </remarks>
    public abstract class BaseSetupPage : System.Web.UI.Page
    {
        protected override void OnLoad(EventArgs e)
        {
            if (ConfigHelper.SetupRun && !RootAdminAuthentication.AuthorizeRequest())
                RootAdminAuthentication.SignOut();

            base.OnLoad(e);
        }
    }
}
