/*
 * A web user control built on a generic enum drop-down base for MaritalStatus; it adds only typed
 * profile and application accessors and an empty load handler.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;

public class Controls_ddMaritalStatus : EnumDropDownListNullable<MediaLibrarianCore.MaritalStatus>
{
    protected new ProfileCommon Profile
    {
        get
        {
            // The cast throws InvalidCastException if the current profile is another type.
            return (ProfileCommon)this.Context.Profile;
        }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
