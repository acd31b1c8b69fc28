/*
 * Fills the footer literals: the current year is set during init on every request, while the
 * author and footer text from the site object are set only on first load.
 */
using System;

using System.Web;
using System.Web.Security;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class _template_Footer : BaseUserControl
{
    protected override void OnInit(EventArgs e)
    {
        litYear.Text = DateTime.Now.Year.ToString();
        
        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks return early, so the site object is not read again for them.
        if (IsPostBack) return;

        MediaLibrarianCore.Helpers.SiteHelper siteHelper = SiteHelperObject;
        litAuthor.Text = siteHelper.SiteObject.Author;
        litFooter.Text = siteHelper.SiteObject.FooterText;
    }
}
