/*
 * Shows one announcement as a site thumbnail, a link to the site's own path, an encoded
 * description and a relative time. FillControlsFromInstance fills these controls from an
 * Announcement, and Render then decides whether the time is shown.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

public class Controls_Announcement_viewAnnouncement : InstanceBoundUserControl<Announcement, Guid>
{
    protected Controls_imgSiteThumbnail imgSiteThumbnail;
    protected HyperLink hlWho;
    protected Literal litDescription;
    protected Literal litWhen;
    protected HtmlGenericControl divTxt;

    #region <PROPERTIES>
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
    #region <PAGE EVENTS>
    protected override void FillControlsFromInstance(Announcement instance)
    {
        ClearControl();

        // With no instance, the controls keep whatever state ClearControl left and nothing is
        // bound.
        if (instance == null) { return; }

        int aw = ConfigHelper.Announcements.AvatarWidth;

        // The text is indented by the avatar width plus a 10px gap: a width of 48 gives
        // "margin-left: 58px", which leaves room for the thumbnail.
        divTxt.Style.Add("margin-left", (aw + 10).ToString() + "px");

        imgSiteThumbnail.Width = aw;
        
        litDescription.Text = HttpUtility.HtmlEncode(instance.Description);
        litWhen.Text = DateTimeHelper.GetTimeDifference(instance.CreatedTime);
        hlWho.Text = HttpUtility.HtmlEncode(instance.SiteName);
        // A site named "foo" links to the app-relative path "~/foo/".
        hlWho.NavigateUrl = string.Format("~/{0}/", instance.SiteName);
        imgSiteThumbnail.DataSource = instance.SiteObject;      

        imgSiteThumbnail.DataBind();

    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void Render(System.Web.UI.HtmlTextWriter writer)
    {
        // The ShowTime setting is read on every render, after the fill step.
        litWhen.Visible = ConfigHelper.Announcements.ShowTime;
        base.Render(writer);
    }
    #endregion
    #region <CONTROL EVENTS>
    #endregion
}
