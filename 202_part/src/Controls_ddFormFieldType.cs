/*
 * Drop-down of FormFieldType values, with typed access to the current request's profile and
 * application instance.
 */
using System.Web.UI;
using MediaLibrarian.WebCode;

public class Controls_ddFormFieldType : EnumDropDownList<MediaLibrarianCore.FormFieldType>
{
    protected ProfileCommon Profile
    {
        // A direct cast throws InvalidCastException if the profile is another type.
        get { return (ProfileCommon)this.Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
