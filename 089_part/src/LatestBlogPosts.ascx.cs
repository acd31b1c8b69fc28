/*
 * Shows the latest blog posts of the current site inside an iframe. At pre-render it sets a
 * translated heading naming the blog component and sizes the iframe from the control height. It
 * then points the iframe at a content page, passing the site name and post count. The iframe's
 * onload passes the progress image to the toggleProgress script.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

public class Widgets_LatestBlogPosts : FrameLoadedWidgetUserControl
{
    protected Literal litLatest;
    protected HtmlImage imgProgressLatestBlogPosts;
    protected HtmlGenericControl frameLatestBlogPosts;

    protected new ProfileCommon Profile => (ProfileCommon)Context.Profile;
    protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // latest in
        litLatest.Text = string.Format(TH.Translate(this, "Text_LatestIn"),
                                       BlogPostManager.Instance.GetComponentName(SiteHelperObject));

        // height iframe
        frameLatestBlogPosts.Attributes["height"] = UserControlHeight.ToString();

        // reload frame
        var site = SiteHelperObject.SiteName;
        // With the app at the root, site "main" and Number 5 this gives
        // "/ContentPages/LatestBlogPosts.aspx?sn=main&number=5".
        string url = string.Format("{0}?sn={1}&number={2}", ResolveUrl("~/ContentPages/LatestBlogPosts.aspx"), site,
                                   Number);

        frameLatestBlogPosts.Attributes["src"] = url;
        // ClientID is used because it is the id the image gets in the rendered HTML, which is what
        // the script receives.
        frameLatestBlogPosts.Attributes["onload"] = string.Format("toggleProgress('{0}',this)",
                                                                  imgProgressLatestBlogPosts.ClientID);
    }

    /// <summary>
    /// The configured default post count comes from ConfigHelper.
    /// </summary>
    protected override int GetDefaultNumber()
    {
        return ConfigHelper.DefaultNumberOfLatestBlogPosts;
    }
}
