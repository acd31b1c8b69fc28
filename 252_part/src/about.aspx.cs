/*
 * Admin page code-behind that exposes typed profile and application access and formats the engine
 * version for display.
 */
using System;
using System.Web;
using System.Web.SessionState;
using MediaLibrarian.WebCode;


// ReSharper disable CheckNamespace

public class Root_Admin_About : BaseRootAdminPage, IRequiresSessionState
{
    /// <summary>
    /// Hides the base Profile, casting the context profile to ProfileCommon.
    /// </summary>
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax) this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
	{

	}

    protected string GetEngineVersion()
    {
        System.Version engineVersion = MediaLibrarianCore.Helpers.Engine.GetCurrentVersion();
        return engineVersion.ToString(4);
    }
}
