/*
 * A master page layout with main and side-navigation content areas that hides its right-hand
 * column when the raw request URL equals one of two site pages.
 */
using System;
using System.Resources;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MediaLibrarian.WebCode;

public partial class _template_The_Autumn_Main_WithSide : BaseMasterPage
{
	protected ContentPlaceHolder cphMain;
	protected ContentPlaceHolder cphSideNavigation;
	protected HtmlGenericControl divRight;

	#region Properties

	protected new ProfileCommon Profile
	{
		get
		{
			return (ProfileCommon)Context.Profile;
		}
	}

	protected new ASP.global_asax ApplicationInstance
	{
		get
		{
			return (ASP.global_asax)Context.ApplicationInstance;
		}
	}

	#endregion

	protected void Page_Load(object sender, EventArgs e)
	{

	}

	protected override void OnPreRender(EventArgs e)
	{
		base.OnPreRender(e);

		// Set in PreRender, after page events have run; the check is exact string equality, so a
		// URL differing in any character, such as casing or query string, keeps the column
		// visible.
		divRight.Visible = Request.RawUrl != ResolveUrl(SiteHelperObject.FunFactsURL) && Request.RawUrl != ResolveUrl(SiteHelperObject.RetrievePasswordURL);
	}
}
