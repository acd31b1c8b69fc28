/*
 * Master page code-behind that exposes the request's profile and application instance as typed
 * properties; its page load handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;

public class _template_Interactive_Media_Main_WithSide : BaseMasterPage
{
    /// <summary>
    /// Each access recasts Context.Profile, so a profile of another type throws
    /// InvalidCastException.
    /// </summary>
    protected ProfileCommon Profile => (ProfileCommon)Context.Profile;
    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
