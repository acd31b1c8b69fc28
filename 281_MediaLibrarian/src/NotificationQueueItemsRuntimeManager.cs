/*
 * Drains the notification queue and hands each dequeued item that names a site to the notification
 * sender, then writes one information entry to the event log. Access goes through the lazily
 * created Instance; the private constructor prevents other instances.
 */
using System;
using System.Web;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

/// <summary>
/// Summary description for NotificationQueueItemsRuntimeManager
/// </summary>
public sealed class NotificationQueueItemsRuntimeManager : ORMapperBasedManager<NotificationQueueItem, Guid>
{
    private static object syncRoot = new object();
    private static NotificationQueueItemsRuntimeManager _instance;

    private NotificationQueueItemsRuntimeManager()
    {

    }


    public static NotificationQueueItemsRuntimeManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // The second null check inside the lock stops two threads that both saw null from
                // each creating an instance.
                lock (syncRoot)
                {
                    if (_instance == null)
                        _instance = new NotificationQueueItemsRuntimeManager();
                }
            }
            return _instance;
        }

    }

    public void SendOutboundNotifications()
    {
        NotificationQueueItem nqi = null;
        int successfullySentNotifications = 0;
        int failedToSendNotifications = 0;
        // Loops until Dequeue returns null; items with an empty site name are removed from the
        // queue without being sent.
        while ((nqi = NotificationQueueItemManager.Instance.Dequeue()) != null)
        {
            if (!string.IsNullOrEmpty(nqi.SiteName))
                NotificationsRuntimeManager.Instance.SendNotifications(nqi.Serial, NotificationManager.Instance.CreateComponentManager(nqi.Serial), null, null, new MediaLibrarianCore.Helpers.SiteHelper(nqi.SiteName), out successfullySentNotifications, out failedToSendNotifications);
        }
        string message = string.Format("Dispatched {0} notifications; {1} of them failed.", successfullySentNotifications, failedToSendNotifications);
        EventLogManager.Instance.WriteEntry(TypeManaged.Name, EventLogType.Information, "Dispatcher", null, message);
    }
}
