/*
 * Master page that shows its right-hand column on every page except the fun facts and password
 * retrieval pages.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Profile;
using MediaLibrarian.WebCode;

public partial class _template_The_Winter_Main_WithSide : BaseMasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// The check compares the raw request URL exactly with each resolved path, so a request
    /// carrying a query string still shows the column.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Hide right column on fun facts or password retrieval page
        divRight.Visible = !(this.Request.RawUrl == this.ResolveUrl(SiteHelperObject.FunFactsURL) || this.Request.RawUrl == this.ResolveUrl(SiteHelperObject.RetrievePasswordURL));
    }
}
