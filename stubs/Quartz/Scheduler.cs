// Stand-in for the Quartz.NET 1.x scheduler interfaces (ISchedulerFactory.GetScheduler,
// IScheduler.ScheduleJob/Start/Shutdown) that the core JobsManager is written against; the Quartz
// served by NuGet today (3.x/4.x) has another API. Only the members the callers use.
using System;

namespace Quartz
{
    /// <summary>
    /// Hands out schedulers.
    /// </summary>
    public interface ISchedulerFactory
    {
        /// <summary>
        /// Gets the factory's scheduler, creating a new one when there is none or it has been shut down.
        /// </summary>
        IScheduler GetScheduler();
    }

    /// <summary>
    /// Runs jobs when their triggers fire. Jobs scheduled before Start wait for it.
    /// </summary>
    public interface IScheduler
    {
        /// <summary>
        /// Gets whether Start has ever been called (it stays true after Shutdown).
        /// </summary>
        bool IsStarted { get; }

        /// <summary>
        /// Gets whether the scheduler has been shut down.
        /// </summary>
        bool IsShutdown { get; }

        /// <summary>
        /// Adds the job with the trigger that fires it and returns the first fire time (UTC).
        /// </summary>
        DateTime ScheduleJob(JobDetail jobDetail, Trigger trigger);

        /// <summary>
        /// Starts firing the triggers.
        /// </summary>
        void Start();

        /// <summary>
        /// Stops firing the triggers, waiting for the jobs that are running when asked to.
        /// A scheduler that has been shut down can't be started again.
        /// </summary>
        void Shutdown(bool waitForJobsToComplete);
    }
}
