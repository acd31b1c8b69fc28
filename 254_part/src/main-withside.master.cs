/*
 * Master page with main and side-navigation placeholders that hides its right-hand panel on two
 * particular pages just before rendering.
 */
using MediaLibrarian.WebCode;
public class _template_The_Spring_Main_WithSide : BaseMasterPage {
    protected System.Web.UI.WebControls.ContentPlaceHolder cphMain;
    protected System.Web.UI.WebControls.ContentPlaceHolder cphSideNavigation;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divRight;
    protected ProfileCommon Profile {
        get {
            return ((ProfileCommon)(this.Context.Profile));
        }
    }
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    protected void Page_Load(object sender, System.EventArgs e) {
        
    }

	protected override void OnPreRender(System.EventArgs e)
	{
		base.OnPreRender(e);

		// RawUrl keeps any query string, so the panel is hidden only on an exact match with either
		// resolved URL and shows on every other request.
		divRight.Visible = Request.RawUrl != ResolveUrl(SiteHelperObject.FunFactsURL) && Request.RawUrl != ResolveUrl(SiteHelperObject.RetrievePasswordURL);

	}
}
