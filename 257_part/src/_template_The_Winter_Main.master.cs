/*
 * Master page code-behind that re-exposes the request's profile and application instance as their
 * typed classes; its load handler does nothing.
 */
using System;
using zalnoRo.WebControls;
using MediaLibrarian.WebCode;

public partial class _template_The_Winter_Main : BaseMasterPage
{
    new protected ProfileCommon Profile
    {
        get
        {
            // The "as" cast returns null instead of throwing when the profile is another type.
            return (Context.Profile as ProfileCommon);
        }
    }

    new protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (this.Context.ApplicationInstance as ASP.global_asax);
        }
    }

    protected void Page_Load(object sender, EventArgs e) {
    }
}
