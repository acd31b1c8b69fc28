/*
 * Shows announcements for sites that are not hidden and saves edits from an embedded editor. Every
 * page load binds the list. A save reloads the list and then resets the editor. Before any of
 * this, the authorization override sends users home when announcements are turned off or the site
 * is hidden. Otherwise, access requires login only when the site demands it.
 */
using System;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

public partial class AnnouncementsPage : BaseComponentPage
{
    #region Page Events
    protected void Page_Load(object sender, EventArgs e)
    {
        this.UpdateList();
    }
    #endregion

    #region IComponentManager Members
    public override IComponentManager ComponentManager
    {
        get { return AnnouncementManager.Instance; }
    }
    #endregion

    #region Announcements Display
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        Announcement announcement = this.editAnnouncement1.GetDataObject();
        AnnouncementManager.Instance.Save(announcement);
        // The list is rebound after saving so that the saved announcement appears in it.
        this.UpdateList();

        this.editAnnouncement1.ClearControl();
        this.editAnnouncement1.InvalidateData();
    }

    protected void UpdateList()
    {
        this.listAnnouncements1.DataSource = AnnouncementManager.Instance.RetrieveForNotHiddenSites(null);
        this.listAnnouncements1.DataBind();
    }
    #endregion

    #region Overrides
    protected override void OnAuthorizingRequest(CancelableEventArgs e)
    {
        // A null IsHidden counts as visible.
        bool isHidden = this.SiteHelperObject.SiteObject.IsHidden ?? false;
        if (!ConfigHelper.Announcements.Enabled || isHidden)
        {
            // Response.Redirect with only a URL ends the response, so the base check below does
            // not run after a redirect.
            this.Response.Redirect(this.SiteHelperObject.HomeURL);
        }
        base.OnAuthorizingRequest(e);
    }

    protected override bool IsCurrentRequestAuthorized()
    {
        return !this.SiteHelperObject.SiteObject.RequiresLogin() || SecurityHelper.IsCurrentRequestAuthenticated();
    }
    #endregion
}
