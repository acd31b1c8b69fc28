/*
 * Loads the site's stored SEO meta tag HTML into an editor on first view and saves the edited HTML
 * back to the site record. Access is redirected to the home URL unless SEO is enabled in config
 * and the site is fully public without required registration.
 */
using System;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore;

public partial class Admin_SEO : BaseAdminPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Skipping the rebind on postback keeps the user's edits instead of resetting them from
        // the stored value.
        if (IsPostBack)
            return;

        EditMetaTags1.DataSource = this.SiteHelperObject.SiteObject.SeoMetaTags;
        EditMetaTags1.DataBind();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        Site site = this.SiteHelperObject.SiteObject;
        string metaTagsHtml = EditMetaTags1.GetMetaTagsHtml();
        site.SeoMetaTags = metaTagsHtml;
        MediaLibrarianCore.SiteManager.Instance.Save(site);

        labMessage.Text = TH.Translate("CommonStrings", "SettingsSavedSuccessfully");
    }

    protected override void OnAuthorizingRequest(CancelableEventArgs e)
    {
        bool isEntireSitePublic = this.SiteHelperObject.SiteObject.IsEntireSitePublic;
        bool requiresRegistrationOrDefault = this.SiteHelperObject.SiteObject.RequiresRegistrationOrDefault;

        //SEO Tags only supported for public sites.
        if (!ConfigHelper.SEO.AllowForPublicSites || requiresRegistrationOrDefault || !isEntireSitePublic)
            Response.Redirect(this.SiteHelperObject.HomeURL);

        // Reached only without a redirect, since single-argument Response.Redirect ends the
        // response.
        base.OnAuthorizingRequest(e);
    }
}
