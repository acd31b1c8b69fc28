// Stand-in for the Quartz.NET 1.x triggers (Trigger, SimpleTrigger with its
// (name, group, startTimeUtc, endTimeUtc, repeatCount, repeatInterval) constructor) that the core
// JobsManager schedules with; the Quartz served by NuGet today (3.x/4.x) has another API.
// Only the members the callers use.
using System;

namespace Quartz
{
    /// <summary>
    /// Decides when a job fires.
    /// </summary>
    public abstract class Trigger
    {
        private readonly string _name;
        private readonly string _group;

        /// <summary>
        /// Creates a trigger with the specified name and group.
        /// </summary>
        protected Trigger(string name, string group)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name", "name can't be null or empty");
            if (string.IsNullOrEmpty(group)) throw new ArgumentNullException("group", "group can't be null or empty");
            _name = name;
            _group = group;
        }

        /// <summary>
        /// Gets the name of the trigger.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the group of the trigger.
        /// </summary>
        public string Group
        {
            get { return _group; }
        }

        /// <summary>
        /// Gets the first fire time (UTC) strictly after the specified time (the very first fire time
        /// when it is null), or null when the trigger never fires again.
        /// </summary>
        internal abstract DateTime? GetFireTimeAfter(DateTime? afterTimeUtc);
    }

    /// <summary>
    /// Fires at a start time, then every interval until the repeats are done or the end time has passed.
    /// </summary>
    public class SimpleTrigger : Trigger
    {
        /// <summary>
        /// The repeat count that makes the trigger repeat until its end time, or for ever.
        /// </summary>
        public const int RepeatIndefinitely = -1;

        private readonly DateTime _startTimeUtc;
        private readonly DateTime? _endTimeUtc;
        private readonly int _repeatCount;
        private readonly TimeSpan _repeatInterval;

        /// <summary>
        /// Creates a trigger firing at startTimeUtc and then repeatCount more times (RepeatIndefinitely
        /// for no limit) every repeatInterval, never after endTimeUtc when one is given.
        /// </summary>
        public SimpleTrigger(string name, string group, DateTime startTimeUtc, DateTime? endTimeUtc, int repeatCount, TimeSpan repeatInterval)
            : base(name, group)
        {
            if (repeatCount < RepeatIndefinitely) throw new ArgumentOutOfRangeException("repeatCount", "repeatCount must be RepeatIndefinitely or at least 0");
            if (repeatInterval < TimeSpan.Zero) throw new ArgumentOutOfRangeException("repeatInterval", "repeatInterval can't be negative");
            if (repeatCount != 0 && repeatInterval == TimeSpan.Zero) throw new ArgumentException("a repeating trigger needs a repeatInterval above zero", "repeatInterval");
            _startTimeUtc = toUtc(startTimeUtc);
            _endTimeUtc = endTimeUtc.HasValue ? toUtc(endTimeUtc.Value) : (DateTime?)null;
            if (_endTimeUtc.HasValue && _endTimeUtc.Value < _startTimeUtc) throw new ArgumentException("endTimeUtc can't be before startTimeUtc", "endTimeUtc");
            _repeatCount = repeatCount;
            _repeatInterval = repeatInterval;
        }

        internal override DateTime? GetFireTimeAfter(DateTime? afterTimeUtc)
        {
            DateTime? next;
            if (!afterTimeUtc.HasValue || afterTimeUtc.Value < _startTimeUtc)
            {
                next = _startTimeUtc;
            }
            else if (_repeatCount == 0)
            {
                next = null;
            }
            else
            {
                long firing = (afterTimeUtc.Value - _startTimeUtc).Ticks / _repeatInterval.Ticks + 1;
                next = _repeatCount != RepeatIndefinitely && firing > _repeatCount
                    ? (DateTime?)null
                    : _startTimeUtc.AddTicks(firing * _repeatInterval.Ticks);
            }
            if (next.HasValue && _endTimeUtc.HasValue && next.Value > _endTimeUtc.Value) return null;
            return next;
        }

        private static DateTime toUtc(DateTime time)
        {
            // Quartz 1.x takes UTC times; a local time is converted rather than taken as UTC.
            return time.Kind == DateTimeKind.Local ? time.ToUniversalTime() : DateTime.SpecifyKind(time, DateTimeKind.Utc);
        }
    }
}
