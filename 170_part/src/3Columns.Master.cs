/*
 * Code-behind for a master page, built on BaseRootMasterPage, that exposes the request's profile
 * and application objects as strongly typed properties.
 */
using System;
using ASP;
using MediaLibrarian.WebCode;

public class _template_Root_MidnightGold_3Columns : BaseRootMasterPage
{
    protected ProfileCommon Profile
    {
        get
        {
            // The cast throws InvalidCastException if the context's profile is not a
            // ProfileCommon.
            return (ProfileCommon)Context.Profile;
        }
    }

    protected global_asax ApplicationInstance
    {
        get
        {
            return (global_asax)Context.ApplicationInstance;
        }
    }

    #region Methods

    // Event handler for the Page's Load event
    protected void Page_Load(object sender, System.EventArgs e)
    {
    }

    #endregion
}
