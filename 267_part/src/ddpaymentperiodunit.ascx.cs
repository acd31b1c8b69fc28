/*
 * Specializes EnumDropDownList for PaymentPeriodUnit and exposes the current request's profile and
 * application object as strongly typed properties.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;

public class Root_Admin_Controls_ddPaymentPeriodUnit : EnumDropDownList<PaymentPeriodUnit>
{
    protected ProfileCommon Profile
    {
        get
        {
            // The cast throws InvalidCastException if the profile object is not a ProfileCommon.
            return (ProfileCommon)Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
}
