// Stand-in for the Quartz.NET 1.x scheduler (Quartz.Impl.StdSchedulerFactory and the scheduler it
// hands out) that the core JobsManager starts; the Quartz served by NuGet today (3.x/4.x) has another
// API. It really runs jobs: one timer per trigger, a new job instance per firing on a thread-pool
// thread. It keeps nothing across restarts and reads no configuration. Each factory keeps its own
// scheduler (Quartz 1.x keeps one per process under a configured name).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Quartz.Impl
{
    /// <summary>
    /// Creates the scheduler the jobs run on.
    /// </summary>
    public class StdSchedulerFactory : ISchedulerFactory
    {
        private readonly object _syncLock = new object();
        private StdScheduler _scheduler;

        /// <summary>
        /// Gets this factory's scheduler, creating a new one when there is none or it has been shut down.
        /// </summary>
        public IScheduler GetScheduler()
        {
            lock (_syncLock)
            {
                if (_scheduler == null || _scheduler.IsShutdown)
                {
                    _scheduler = new StdScheduler();
                }
                return _scheduler;
            }
        }
    }

    /// <summary>
    /// Fires every scheduled trigger with a one-shot timer that is set again for the next fire time.
    /// A firing that comes late (the scheduler started after the fire time, or the machine was busy)
    /// runs once at once; the fire times missed meanwhile are skipped but still count as repeats.
    /// </summary>
    internal sealed class StdScheduler : IScheduler
    {
        /// <summary>
        /// The longest a timer is set for; a later fire time is reached by setting it again.
        /// </summary>
        private static readonly TimeSpan _maxTimerDelay = TimeSpan.FromDays(1);

        private readonly object _syncLock = new object();
        private readonly Dictionary<string, ScheduledTrigger> _triggers = new Dictionary<string, ScheduledTrigger>();
        private bool _isStarted;
        private bool _isShutdown;
        private int _runningJobs;

        /// <summary>
        /// A trigger with its job, its next fire time and its timer.
        /// </summary>
        private sealed class ScheduledTrigger
        {
            public JobDetail JobDetail;
            public Trigger Trigger;
            public DateTime? NextFireTimeUtc;
            public Timer Timer;
        }

        public bool IsStarted
        {
            get { lock (_syncLock) return _isStarted; }
        }

        public bool IsShutdown
        {
            get { lock (_syncLock) return _isShutdown; }
        }

        public DateTime ScheduleJob(JobDetail jobDetail, Trigger trigger)
        {
            if (jobDetail == null) throw new ArgumentNullException("jobDetail", "jobDetail can't be null");
            if (trigger == null) throw new ArgumentNullException("trigger", "trigger can't be null");
            DateTime? firstFireTimeUtc = trigger.GetFireTimeAfter(null);
            if (!firstFireTimeUtc.HasValue) throw new ArgumentException(string.Format("trigger {0}.{1} never fires", trigger.Group, trigger.Name), "trigger");
            lock (_syncLock)
            {
                if (_isShutdown) throw new InvalidOperationException("the scheduler has been shut down");
                string jobKey = jobDetail.Group + "." + jobDetail.Name;
                if (_triggers.ContainsKey(jobKey)) throw new InvalidOperationException(string.Format("a job named {0} is already scheduled", jobKey));
                ScheduledTrigger scheduled = new ScheduledTrigger { JobDetail = jobDetail, Trigger = trigger, NextFireTimeUtc = firstFireTimeUtc };
                scheduled.Timer = new Timer(fire, scheduled, Timeout.Infinite, Timeout.Infinite);
                _triggers.Add(jobKey, scheduled);
                if (_isStarted)
                {
                    setTimer(scheduled);
                }
            }
            return firstFireTimeUtc.Value;
        }

        public void Start()
        {
            lock (_syncLock)
            {
                if (_isShutdown) throw new InvalidOperationException("a scheduler that has been shut down can't be started again");
                if (_isStarted) return;
                _isStarted = true;
                foreach (ScheduledTrigger scheduled in _triggers.Values)
                {
                    setTimer(scheduled);
                }
            }
        }

        public void Shutdown(bool waitForJobsToComplete)
        {
            lock (_syncLock)
            {
                if (!_isShutdown)
                {
                    _isShutdown = true;
                    foreach (ScheduledTrigger scheduled in _triggers.Values)
                    {
                        scheduled.Timer.Dispose();
                    }
                    _triggers.Clear();
                }
                // Once _isShutdown is set no new job starts, so the count can only go down.
                while (waitForJobsToComplete && _runningJobs > 0)
                {
                    Monitor.Wait(_syncLock);
                }
            }
        }

        /// <summary>
        /// Sets the trigger's timer for its next fire time. Called with the lock held.
        /// </summary>
        private void setTimer(ScheduledTrigger scheduled)
        {
            if (!scheduled.NextFireTimeUtc.HasValue) return;
            TimeSpan delay = scheduled.NextFireTimeUtc.Value - DateTime.UtcNow;
            if (delay < TimeSpan.Zero) delay = TimeSpan.Zero;
            if (delay > _maxTimerDelay) delay = _maxTimerDelay;
            scheduled.Timer.Change((long)delay.TotalMilliseconds, Timeout.Infinite);
        }

        /// <summary>
        /// The timer callback (on a thread-pool thread): sets the timer for the next fire time, then runs the job.
        /// </summary>
        private void fire(object state)
        {
            ScheduledTrigger scheduled = (ScheduledTrigger)state;
            DateTime scheduledFireTimeUtc;
            DateTime fireTimeUtc;
            lock (_syncLock)
            {
                if (_isShutdown || !scheduled.NextFireTimeUtc.HasValue) return;
                fireTimeUtc = DateTime.UtcNow;
                scheduledFireTimeUtc = scheduled.NextFireTimeUtc.Value;
                if (fireTimeUtc < scheduledFireTimeUtc)
                {
                    // early (a long wait cut to _maxTimerDelay, or timer drift): wait for the rest
                    setTimer(scheduled);
                    return;
                }
                scheduled.NextFireTimeUtc = scheduled.Trigger.GetFireTimeAfter(fireTimeUtc);
                if (scheduled.NextFireTimeUtc.HasValue)
                {
                    setTimer(scheduled);
                }
                else
                {
                    scheduled.Timer.Dispose();
                    _triggers.Remove(scheduled.JobDetail.Group + "." + scheduled.JobDetail.Name);
                }
                _runningJobs++;
            }
            try
            {
                IJob job = (IJob)Activator.CreateInstance(scheduled.JobDetail.JobType);
                job.Execute(new JobExecutionContext(scheduled.JobDetail, fireTimeUtc, scheduledFireTimeUtc));
            }
            catch (Exception ex)
            {
                // A failing job must not stop the scheduler: it is logged and the trigger fires again as planned.
                Trace.TraceError("Job {0}.{1} failed at {2:u}: {3}", scheduled.JobDetail.Group, scheduled.JobDetail.Name, fireTimeUtc, ex);
            }
            finally
            {
                lock (_syncLock)
                {
                    _runningJobs--;
                    Monitor.PulseAll(_syncLock);
                }
            }
        }
    }
}
