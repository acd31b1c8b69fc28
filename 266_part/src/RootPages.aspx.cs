/*
 * Binds the root-data editor control to the page named in the query string on first load only;
 * postbacks leave the control as posted.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarian.WebCode;

public class Root_Setup_RootPages : BaseSetupPage, IRequiresSessionState
{
    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Returning on postback keeps the editor from being rebound, which would discard what the
        // user submitted.
        if (IsPostBack)
        {
            return;
        }

        var pageFromQueryString = Request.QueryString["page"];
        // A missing or empty "page" parameter leaves the editor unbound.
        if (!string.IsNullOrEmpty(pageFromQueryString))
        {
            // The page name must be set before DataBind so the binding uses it.
            editRootData1.PageNameDataSource = pageFromQueryString;
            editRootData1.DataBind();
        }
    }

    protected Root_Setup_Controls_editRootData editRootData1;
}
