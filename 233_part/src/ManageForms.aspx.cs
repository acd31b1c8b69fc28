/*
 * Runs the forms admin page by giving the component admin base page the form manager, and
 * redirects to the subscribe page when the subscription level excludes forms.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;

/// <summary>
/// Summary description for Admin_ManageForms
/// </summary>
public class Admin_ManageForms : BaseComponentAdminPage, IRequiresSessionState
{
	protected new ProfileCommon Profile
	{
		get { return (ProfileCommon) this.Context.Profile; }
	}

	protected new global::ASP.global_asax ApplicationInstance
	{
		get { return (global::ASP.global_asax)this.Context.ApplicationInstance; }
	}

	public override IComponentManager ComponentManager
	{
		get { return FormManager.Instance; }
	}

	protected void Page_Load(object sender, EventArgs e)
	{

	}

	protected override void SubscriptionCheck(SubscriptionLevel subscriptionLevel)
	{
		// The base check runs first. A null level skips the forms test, and an unset no-limits
		// flag counts as false, so such sites get the translated redirect.
		base.SubscriptionCheck(subscriptionLevel);

		// Check this subscription options.
		if (subscriptionLevel != null)
			if (!subscriptionLevel.IncludeForms)
				if (!SiteHelperObject.SiteObject.SubscriptionNoLimits.GetValueOrDefault())
					RedirectToSubscribe(TH.Translate(this, "Text_NoFormsInSubscription"), true, false);
	}
}
