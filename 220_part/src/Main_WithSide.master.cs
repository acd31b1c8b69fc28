/*
 * Master page that hides the right-hand column on two pages, the fun-facts page and the
 * password-retrieval page, and shows it on every other page.
 */
using System;
using System.Web.UI;
using MediaLibrarian.WebCode;

public partial class _template_The_Summer_Main_WithSide : BaseMasterPage
{
    /// <summary>
    /// Casts throw InvalidCastException if the runtime instance is not of the named type.
    /// </summary>
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // The match is exact and case-sensitive on the raw URL, so a query string or different
        // casing keeps the column visible.
        divRight.Visible = Request.RawUrl != ResolveUrl(SiteHelperObject.FunFactsURL) && Request.RawUrl != ResolveUrl(SiteHelperObject.RetrievePasswordURL);
    }
}
