/*
 * Fills a literal with a translated notice that visitors must log in to comment, inserting the
 * resolved login address when the control initializes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using MediaLibrarianCore;
using System.Web.Profile;


/// <summary>
/// Shows a notice that the visitor must be logged in to leave comments
/// </summary>
public class Controls_Common_litMustBeLoggedIn : BaseUserControl
{
	protected Literal litMustBeLoggedIn;

	/// <summary>
	/// Hides the inherited Profile with a typed cast, which throws InvalidCastException for any
	/// other profile type.
	/// </summary>
	protected new ProfileCommon Profile
	{
		get { return (ProfileCommon)this.Context.Profile; }
	}
	protected new ASP.global_asax ApplicationInstance
	{
		get { return (ASP.global_asax)this.Context.ApplicationInstance; }
	}
	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		
		// The translated text is a format pattern whose {0} placeholder receives the login URL
		// after ResolveUrl maps it.
		litMustBeLoggedIn.Text = string.Format(TH.Translate(this, "Text_YouMustBeLoggedInToLeaveComments"), ResolveUrl(SiteHelperObject.LoginURL));
	}
	
	protected void Page_Load(object sender, EventArgs e)
	{

	}
}
