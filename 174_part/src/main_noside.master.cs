/*
 * Master page code-behind that exposes the request's profile and application object as typed
 * properties and does nothing on load.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;

public class _template_The_Winter_Main_NoSide : BaseMasterPage
{
    /// <summary>
    /// The cast throws InvalidCastException if Context.Profile is not a ProfileCommon.
    /// </summary>
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
