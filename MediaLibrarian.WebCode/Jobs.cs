using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using MediaLibrarianCore.Helpers;
using Quartz;
using Quartz.Impl;

/// <summary>
/// Base of the portal's scheduled jobs.
/// </summary>
public abstract class BaseJob
{
    /// <summary>
    /// Runs the job in the UI culture stored in its job data (JobDataMapProperties.UICulture),
    /// so mails it sends use the portal's language; and, as Mono maps virtual paths
    /// (HostingEnvironment.MapPath) only within a request, with a context of the application.
    /// </summary>
    protected void SetCurrentUICulture(JobExecutionContext context)
    {
        if (context == null) throw new ArgumentNullException("context", "context can't be null");
        if (HttpContext.Current == null && HostingEnvironment.IsHosted)
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest(String.Empty, String.Empty, TextWriter.Null));
        string culture = context.MergedJobDataMap[JobDataMapProperties.UICulture] as string;
        if (!String.IsNullOrEmpty(culture))
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(culture);
    }
}

/// <summary>
/// Schedules the portal's jobs on one scheduler for the application's lifetime.
/// </summary>
public sealed class JobsManager
{
    private static readonly object _syncLock = new object();
    private static JobsManager _instance;
    private IScheduler _scheduler;

    private JobsManager()
    {
    }

    public static JobsManager Instance
    {
        get
        {
            if (_instance == null)
                lock (_syncLock)
                    if (_instance == null)
                        _instance = new JobsManager();
            return _instance;
        }
    }

    /// <summary>
    /// Starts the scheduler with every job of the web application (each IJob class, e.g.
    /// NotifyUsersAboutNewContentJob), each repeated every
    /// "MediaLibrarian.Jobs.{class}.IntervalInMinutes" (10 by default) from now. A second call
    /// does nothing.
    /// </summary>
    public void ScheduleJobs()
    {
        lock (_syncLock)
        {
            if (_scheduler != null)
                return;
            _scheduler = new StdSchedulerFactory().GetScheduler();

            foreach (Type jobType in typeof(JobsManager).Assembly.GetTypes())
            {
                if (!typeof(IJob).IsAssignableFrom(jobType) || jobType.IsAbstract || jobType.IsInterface)
                    continue;
                JobDetail job = new JobDetail(jobType.Name, "MediaLibrarian", jobType);
                job.JobDataMap[JobDataMapProperties.UICulture] = Thread.CurrentThread.CurrentUICulture.Name;
                TimeSpan interval = TimeSpan.FromMinutes(ConfigHelper.GetAppSettingOrDefaultInt(String.Format("MediaLibrarian.Jobs.{0}.IntervalInMinutes", jobType.Name), 10));
                _scheduler.ScheduleJob(job, new SimpleTrigger(jobType.Name, "MediaLibrarian", DateTime.UtcNow.Add(interval), null, SimpleTrigger.RepeatIndefinitely, interval));
            }
            _scheduler.Start();
        }
    }

    /// <summary>
    /// Whether ScheduleJobs started the scheduler.
    /// </summary>
    public bool IsStarted
    {
        get { return _scheduler != null && _scheduler.IsStarted; }
    }
}
