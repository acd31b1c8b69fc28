/*
 * Quartz job that sets the UI culture from the job context, then sends queued notifications under
 * a static lock so runs never overlap.
 */
using System;
using Quartz;
using MediaLibrarianCore;

[Serializable()]
public class NotifyUsersAboutNewContentJob : BaseJob, IJob
{
    static readonly object _lock = new object();

    public void Execute(JobExecutionContext context)
    {
        SetCurrentUICulture(context);
        lock (_lock)
        {
            NotificationQueueItemsRuntimeManager.Instance.SendOutboundNotifications();
        }
    }
}
