/// <summary>
/// Master page built on BaseMasterPage that exposes the current request's profile and application
/// instance as typed properties read from Context.
/// </summary>
public class _template_The_Spring_Main : MediaLibrarian.WebCode.BaseMasterPage {
    
    /// <summary>
    /// Each read recasts Context.Profile, and a non-null profile of another type throws
    /// InvalidCastException.
    /// </summary>
    protected global::ProfileCommon Profile {
        get {
            return ((global::ProfileCommon)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, System.EventArgs e) {
    }

}
