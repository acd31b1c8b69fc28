/*
 * Binds one Announcement, keyed by a Guid, to a form through overrides of its generic two-way base
 * control. FillControlsFromInstance copies Description into the message box, and
 * FillInstanceFromControls copies the box back and sets fixed values for the other fields. Manager
 * exposes the shared AnnouncementManager to the base.
 */
#pragma warning disable 1591

/// <summary>
/// Controls_Announcement_editAnnouncement
/// </summary>
public partial class Controls_Announcement_editAnnouncement : global::InstanceBoundTwoWayUserControl<global::MediaLibrarianCore.Announcement, global::System.Guid> {
    protected global::ProfileCommon Profile {
        get {
            return ((global::ProfileCommon)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// FillControlsFromInstance
    /// </summary>
    protected override void FillControlsFromInstance(global::MediaLibrarianCore.Announcement instance) {
        // Clearing before the null check means a null instance leaves the form empty instead of
        // showing earlier text.
        this.ClearControl();
        if ((instance == null)) {
            return;
        }

        this.@txtMessage.Text = instance.Description;
    }
    
    /// <summary>
    /// FillInstanceFromControls
    /// </summary>
    protected override void FillInstanceFromControls(ref global::MediaLibrarianCore.Announcement instance) {
        // Only Description comes from the form; Via, IsPrivate and SiteObject are overwritten on
        // every fill, replacing any earlier values.
        instance.Description = this.@txtMessage.Text;
        instance.Via = global::MediaLibrarianCore.Announcement.DefaultVia;
        instance.IsPrivate = false;
        // Links the announcement to the current site from SiteHelperObject.
        instance.SiteObject = this.SiteHelperObject.SiteObject;
    }
    
    /// <summary>
    /// Manager
    /// </summary>
    protected override global::MediaLibrarianCore.BaseManager<global::MediaLibrarianCore.Announcement, global::System.Guid> Manager {
        get {
            // Returns the single shared manager instance, not a new one per control.
            return global::MediaLibrarianCore.AnnouncementManager.Instance;
        }
    }
    
    /// <summary>
    /// Page_Load
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
    }
}
