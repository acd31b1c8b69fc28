/*
 * Admin page for editing the current site's settings. On the first request it binds the site
 * object to the edit control. On save it validates the page, persists the edits through the
 * control, and saves custom page titles if the top menu is in customize mode. It then redirects
 * back with a translated success message in the "m" query parameter, which OnInit displays.
 */
using System;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using PrinoRen;
using UserControls;
using ASP;

public class Admin_EditSite : BaseAdminPage, System.Web.SessionState.IRequiresSessionState
{
    protected HiddenField hfCurrentActiveTab;
    protected Controls_helpSingleTopic HelpSingleTopic1;
    protected UserControls.Controls_InlineMessage labMessage;
    protected LinkButton btnSaveUpper;
    protected Controls_editSite editSite1;
    protected LinkButton btnSave;
    protected Controls_Menu Menu1;

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)base.Context.ApplicationInstance; }
    }

    protected UserControls.TopMenu TopMenuControl
    {
        get
        {
            // Searches the whole control tree on each access and throws rather than returning
            // null.
            UserControls.TopMenu topMenu = ControlsHelper.FindControlRecursive(this, "TopMenu1") as UserControls.TopMenu;
            if (topMenu == null)
            {
                throw new System.Web.HttpException(string.Format("Could not find TopMenu control with ID: '{0}'", "TopMenu1"));
            }
            return topMenu;
        }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // Shows the post-save message carried in the query string, HTML-encoded before display.
        labMessage.Text = Server.HtmlEncode(Request.QueryString["m"]);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Rebinding on postback would overwrite the user's unsaved edits with the stored values.
        if (IsPostBack)
        {
            return;
        }

        editSite1.DataSource = SiteHelperObject.SiteObject;
        editSite1.DataBind();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!Page.IsValid)
        {
            return;
        }

        //save it
        editSite1.SaveCurrentObject();

        if (TopMenuControl.IsInCustomizeMode)
        {
            TopMenuControl.SaveCustomPageTitles();
        }

        string message = TH.Translate("CommonStrings", "SettingsSavedSuccessfully");
        string url = URLs.AddQueryParameterToRawUrl("m", message, false);
        // Passing false lets the request finish instead of ending it at the redirect.
        Response.Redirect(url, false);
    }
}
