// Stand-in for the Quartz.NET 1.x job API (IJob.Execute(JobExecutionContext), JobDetail, JobDataMap)
// that NotifyUsersAboutNewContentJob and the core JobsManager are written against; the Quartz served
// by NuGet today (3.x/4.x) has another API (IJobExecutionContext, async Execute, builders).
// Only the members the callers use.
using System;
using System.Collections.Generic;

namespace Quartz
{
    /// <summary>
    /// A job the scheduler runs: a new instance of the job type is created for every firing.
    /// </summary>
    public interface IJob
    {
        /// <summary>
        /// Called by the scheduler when a trigger of the job fires.
        /// </summary>
        void Execute(JobExecutionContext context);
    }

    /// <summary>
    /// Data handed to a job: string keys, any values. Reading a key that isn't there gives null.
    /// </summary>
    public class JobDataMap : Dictionary<string, object>
    {
        /// <summary>
        /// Creates an empty map.
        /// </summary>
        public JobDataMap()
        {
        }

        /// <summary>
        /// Creates a map holding a copy of the entries of the specified map.
        /// </summary>
        public JobDataMap(IDictionary<string, object> map)
            : base(map)
        {
        }

        /// <summary>
        /// Gets or sets the value stored under the key; null when the key is missing.
        /// </summary>
        public new object this[string key]
        {
            get
            {
                object value;
                return TryGetValue(key, out value) ? value : null;
            }
            set
            {
                base[key] = value;
            }
        }
    }

    /// <summary>
    /// The definition of a job: its name and group, the class that does the work and its data.
    /// </summary>
    public class JobDetail
    {
        private readonly string _name;
        private readonly string _group;
        private readonly Type _jobType;
        private readonly JobDataMap _jobDataMap = new JobDataMap();

        /// <summary>
        /// Creates a job definition. The job type must implement IJob and have a public parameterless constructor.
        /// </summary>
        public JobDetail(string name, string group, Type jobType)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name", "name can't be null or empty");
            if (string.IsNullOrEmpty(group)) throw new ArgumentNullException("group", "group can't be null or empty");
            if (jobType == null) throw new ArgumentNullException("jobType", "jobType can't be null");
            if (!typeof(IJob).IsAssignableFrom(jobType) || jobType.IsAbstract || jobType.GetConstructor(Type.EmptyTypes) == null)
                throw new ArgumentException(string.Format("{0} must be a concrete class implementing IJob with a public parameterless constructor", jobType.FullName), "jobType");
            _name = name;
            _group = group;
            _jobType = jobType;
        }

        /// <summary>
        /// Gets the name of the job, unique within its group.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the group of the job.
        /// </summary>
        public string Group
        {
            get { return _group; }
        }

        /// <summary>
        /// Gets the class instantiated and executed on every firing.
        /// </summary>
        public Type JobType
        {
            get { return _jobType; }
        }

        /// <summary>
        /// Gets the data handed to the job on every firing.
        /// </summary>
        public JobDataMap JobDataMap
        {
            get { return _jobDataMap; }
        }
    }

    /// <summary>
    /// What a job is told about the firing that runs it.
    /// </summary>
    public class JobExecutionContext
    {
        private readonly JobDetail _jobDetail;
        private readonly JobDataMap _mergedJobDataMap;
        private readonly DateTime? _fireTimeUtc;
        private readonly DateTime? _scheduledFireTimeUtc;

        internal JobExecutionContext(JobDetail jobDetail, DateTime fireTimeUtc, DateTime scheduledFireTimeUtc)
        {
            _jobDetail = jobDetail;
            _mergedJobDataMap = new JobDataMap(jobDetail.JobDataMap);
            _fireTimeUtc = fireTimeUtc;
            _scheduledFireTimeUtc = scheduledFireTimeUtc;
        }

        /// <summary>
        /// Gets the definition of the job being run.
        /// </summary>
        public JobDetail JobDetail
        {
            get { return _jobDetail; }
        }

        /// <summary>
        /// Gets a copy, taken at this firing, of the job's data (triggers here carry no data of their own).
        /// </summary>
        public JobDataMap MergedJobDataMap
        {
            get { return _mergedJobDataMap; }
        }

        /// <summary>
        /// Gets the time (UTC) the job was actually fired.
        /// </summary>
        public DateTime? FireTimeUtc
        {
            get { return _fireTimeUtc; }
        }

        /// <summary>
        /// Gets the time (UTC) the trigger was scheduled to fire; earlier than FireTimeUtc when the firing was late.
        /// </summary>
        public DateTime? ScheduledFireTimeUtc
        {
            get { return _scheduledFireTimeUtc; }
        }

        /// <summary>
        /// Gets how often this firing has been re-run; always 0, as this scheduler never re-runs a firing.
        /// </summary>
        public int RefireCount
        {
            get { return 0; }
        }
    }
}
