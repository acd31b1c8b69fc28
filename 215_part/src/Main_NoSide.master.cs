/*
 * Master page that does nothing on load and exposes the request's profile and application instance
 * under their specific types.
 */
#pragma warning disable 1591
using MediaLibrarian.WebCode;

public class _template_QuaroTro_Main_NoSide : BaseMasterPage
{
    protected global::ProfileCommon Profile
    {
        get
        {
            // A profile of any other type makes this cast throw InvalidCastException; null passes
            // through unchanged.
            return ((global::ProfileCommon)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    protected void Page_Load(object sender, global::System.EventArgs e) {
        
    }
}
#pragma warning restore 1591
