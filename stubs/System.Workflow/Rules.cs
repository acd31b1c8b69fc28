// Stand-in for System.Workflow.Activities.Rules (Windows Workflow Foundation 3, WF3), which Mono never
// shipped and no registry serves. WF3 read the rule conditions and rule sets from the workflow's
// compiled .rules resource; IPNWorkFlow.rules is missing, so here the workflow's own assembly registers
// them as code in RuleDefinitions, and a name nobody registered fails loudly.
using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel;

namespace System.Workflow.Activities.Rules
{
    /// <summary>
    /// The rule conditions and rule sets of the workflow types, registered by name. Each one is given
    /// the workflow (the outermost activity) it runs on, as WF3 rules read and write the workflow's members.
    /// </summary>
    public static class RuleDefinitions
    {
        private static readonly object _syncLock = new object();
        private static readonly Dictionary<string, Func<Activity, bool>> _conditions = new Dictionary<string, Func<Activity, bool>>();
        private static readonly Dictionary<string, Action<Activity>> _ruleSets = new Dictionary<string, Action<Activity>>();

        /// <summary>
        /// Registers (or replaces) the named rule condition of the workflow type.
        /// </summary>
        public static void Register(Type workflowType, string conditionName, Func<Activity, bool> condition)
        {
            if (condition == null) throw new ArgumentNullException("condition", "condition can't be null");
            lock (_syncLock) _conditions[key(workflowType, conditionName)] = condition;
        }

        /// <summary>
        /// Registers (or replaces) the named rule set of the workflow type.
        /// </summary>
        public static void RegisterRuleSet(Type workflowType, string ruleSetName, Action<Activity> ruleSet)
        {
            if (ruleSet == null) throw new ArgumentNullException("ruleSet", "ruleSet can't be null");
            lock (_syncLock) _ruleSets[key(workflowType, ruleSetName)] = ruleSet;
        }

        /// <summary>
        /// Gets the named condition registered for the workflow type or one of its base types.
        /// </summary>
        internal static Func<Activity, bool> GetCondition(Type workflowType, string conditionName)
        {
            return find(_conditions, workflowType, conditionName, "rule condition");
        }

        /// <summary>
        /// Gets the named rule set registered for the workflow type or one of its base types.
        /// </summary>
        internal static Action<Activity> GetRuleSet(Type workflowType, string ruleSetName)
        {
            return find(_ruleSets, workflowType, ruleSetName, "rule set");
        }

        private static T find<T>(Dictionary<string, T> definitions, Type workflowType, string name, string kind)
        {
            if (workflowType == null) throw new ArgumentNullException("workflowType", "workflowType can't be null");
            if (string.IsNullOrEmpty(name)) throw new InvalidOperationException(string.Format("a {0} reference of workflow {1} names no {0}", kind, workflowType.FullName));
            lock (_syncLock)
            {
                T definition;
                for (Type type = workflowType; type != null; type = type.BaseType)
                {
                    if (definitions.TryGetValue(key(type, name), out definition)) return definition;
                }
            }
            throw new InvalidOperationException(string.Format("no {0} named '{1}' is registered for workflow {2} (its .rules definitions are missing; register it with RuleDefinitions)", kind, name, workflowType.FullName));
        }

        private static string key(Type workflowType, string name)
        {
            if (workflowType == null) throw new ArgumentNullException("workflowType", "workflowType can't be null");
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name", "name can't be null or empty");
            return workflowType.AssemblyQualifiedName + "|" + name;
        }
    }

    /// <summary>
    /// A condition named in the workflow's rules.
    /// </summary>
    public sealed class RuleConditionReference : ActivityCondition
    {
        private string _conditionName;

        /// <summary>
        /// Gets or sets the name of the condition.
        /// </summary>
        public string ConditionName
        {
            get { return _conditionName; }
            set { _conditionName = value; }
        }

        /// <summary>
        /// Evaluates the named condition registered for the workflow the activity belongs to.
        /// </summary>
        public override bool Evaluate(Activity activity, IServiceProvider provider)
        {
            if (activity == null) throw new ArgumentNullException("activity", "activity can't be null");
            Activity workflow = activity.RootActivity;
            return RuleDefinitions.GetCondition(workflow.GetType(), _conditionName)(workflow);
        }
    }

    /// <summary>
    /// A rule set named in the workflow's rules.
    /// </summary>
    public sealed class RuleSetReference
    {
        private string _ruleSetName;

        /// <summary>
        /// Gets or sets the name of the rule set.
        /// </summary>
        public string RuleSetName
        {
            get { return _ruleSetName; }
            set { _ruleSetName = value; }
        }
    }
}
