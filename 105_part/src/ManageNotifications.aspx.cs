/*
 * Builds the admin notification lists for the current site. On the first request it loads all
 * notifications and splits them into inbound and outbound. It drops the user-joined inbound
 * entries that do not fit the site's public and registration settings, then binds each set to its
 * repeater. Outbound entries are bound and shown only when jobs are enabled.
 */
using System;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

using System.Linq;

public partial class Admin_ManageNotifications : BaseAdminPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding happens only on the first request; postbacks return before any notifications are
        // loaded.
        if (IsPostBack)
        {
            return;
        }
        var notifications = NotificationsRuntimeManager.Instance.GetAllNotifications(SiteHelperObject);
        // The query is deferred, so the filters chained below compose and run only when DataBind
        // enumerates it.
        var inboundNotifications = notifications.Where(n => !n.IsOutbound);

        var site = SiteHelperObject.SiteObject;
        var _publicResource = site.IsEntireSitePublic;
        var _registered = site.RequiresRegistrationOrDefault;

        

        // Whenever registration is not required, both UserJoinedApprovalNeeded and UserJoinedOnlyInfo
        // are hidden, whether or not the site is public.
        if ((_publicResource && !_registered) || (!_publicResource && !_registered))
            inboundNotifications = inboundNotifications.Where(n => n.Serial != NotificationSerial.UserJoinedApprovalNeeded && n.Serial != NotificationSerial.UserJoinedOnlyInfo);
        // With registration, a public site hides only UserJoinedApprovalNeeded and a private site
        // hides only UserJoinedOnlyInfo.
        if (_registered)
            if (_publicResource)
                inboundNotifications = inboundNotifications.Where(n => n.Serial != NotificationSerial.UserJoinedApprovalNeeded);
            else // private
                inboundNotifications = inboundNotifications.Where(n => n.Serial != NotificationSerial.UserJoinedOnlyInfo);

        
        rptNotificationsInbound.DataSource = inboundNotifications;
        rptNotificationsInbound.DataBind();

        // When jobs are disabled, the outbound repeater is left unbound.
        if (ConfigHelper.Jobs.Enable)
        {
            rptNotificationsOutbound.DataSource = notifications.Where(n => n.IsOutbound);
            rptNotificationsOutbound.DataBind();
        }


    }
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // This runs on postbacks too, so the outbound section follows the current jobs setting
        // even when Page_Load returned early.
        phOutbound.Visible = ConfigHelper.Jobs.Enable;
    }
}
