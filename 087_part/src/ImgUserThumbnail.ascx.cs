/*
 * Shows a user's thumbnail image, links it to the user's profile page unless the user is private
 * or default, and binds a fancybox lightbox to the links. FillControlsFromInstance first clears
 * and hides the control, and it stays hidden for a null user. OnPreRender registers jQuery,
 * fancybox and a ready-script.
 */
using System;
using System.Web.UI;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using PrinoRen;

public class Controls_Membership_imgUserThumbnail : MediaLibrarian.WebCode.BaseControls.MembershipImageBaseUserControl
{
    protected System.Web.UI.WebControls.Image imgU;
    protected System.Web.UI.WebControls.HyperLink hlU;

    protected ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    /// <summary>
    /// Whether to render e-mail link to point to the "other profile" page.
    /// </summary>
    public bool ShowEmail { get; set; }

    protected override void FillControlsFromInstance(User instance)
    {
        ClearControl();

        if (instance == null)
            return;

        Visible = true;

        // For a private or default user, NavigateUrl is not set here.
        if (!instance.IsPrivateOrDefault)
            hlU.NavigateUrl = string.Format("~/{0}/ContentPages/User.aspx?{1}={2}", SiteHelperObject.SiteName, "uid", (ShortGuid)instance.UserID);
        // Adds the secure "seml" parameter to whatever URL the link already holds.
        if (ShowEmail)
            hlU.NavigateUrl = URLs.AddSecureQueryParameter(hlU.NavigateUrl, "seml", true, false, SiteHelperObject.SiteName);

        string path = GetThumbFilePath(instance);

        imgU.ImageUrl = path;
        imgU.Width = 50;
    }

    public override void ClearControl()
    {
        base.ClearControl();
        // The control stays hidden until FillControlsFromInstance receives a non-null user.
        Visible = false;
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        ClientScriptHelper.RegisterJQueryInclude(Page);
        ClientScriptHelper.RegisterJQueryFancyBoxInclude(Page);
        registerClientScript();
    }

    private void registerClientScript()
    {
        string fancyboxStartupScript = string.Format(@"$(document).ready(function () {{
        $('.uthumb-in a[href]').fancybox();
    }});");
        // Several thumbnails on one page register the script only once, because the type and the
        // "user-fancybox" key are the same for each.
        ScriptManager.RegisterClientScriptBlock(Page, GetType(), "user-fancybox", fancyboxStartupScript, true);
    }
}
