/// <summary>
/// Admin page that hands the shared admin base page the classified manager singleton and, during
/// authorization, sends visitors to the site home page when classifieds are disabled in config or
/// the site is hidden.
/// </summary>
public class Admin_ManageClassifieds : global::BaseComponentAdminPage, global::System.Web.SessionState.IRequiresSessionState {
	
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
	public override MediaLibrarianCore.IComponentManager ComponentManager {
		get {
			return MediaLibrarianCore.ClassifiedManager.Instance;
		}
	}
	protected override void OnAuthorizingRequest(CancelableEventArgs e) {
		// A site with no hidden flag set counts as visible.
		bool isHidden  = base.SiteHelperObject.SiteObject.IsHidden.GetValueOrDefault(false);
		if(!MediaLibrarianCore.Helpers.ConfigHelper.Classifieds.Enable || isHidden) {
			// The one-argument redirect ends the response, so the base authorization below runs
			// only when the page stays open.
			Response.Redirect(base.SiteHelperObject.HomeURL);
		}
		base.OnAuthorizingRequest(e);
	}
}
