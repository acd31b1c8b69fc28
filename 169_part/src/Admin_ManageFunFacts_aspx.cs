public partial class Admin_ManageFunFacts : global::BaseComponentAdminPage, global::System.Web.SessionState.IRequiresSessionState {

    /// <summary>
    /// Casts the request's profile to the typed ProfileCommon; the cast throws if the context holds
    /// a different profile type.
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

    /// <summary>
    /// Supplies the base admin page with the shared FunFactManager instance rather than creating a
    /// new manager per request.
    /// </summary>
    public override global::MediaLibrarianCore.IComponentManager ComponentManager {
        get {
            return global::MediaLibrarianCore.FunFactManager.Instance;
        }
    }

    /// <summary>
    /// Rebinds the fun-facts list after settings are saved so it reflects them on the same
    /// postback.
    /// </summary>
    protected void SettingsFunFacts1_SettingsSaved(object sender, global::System.EventArgs e) {
        this.ManageFunFacts1.DataBind();
    }

    protected void Page_Load(object sender, global::System.EventArgs e) {
    }
}
