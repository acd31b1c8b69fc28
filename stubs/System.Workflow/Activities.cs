// Stand-in for System.Workflow.Activities (Windows Workflow Foundation 3, WF3), which Mono never
// shipped (its System.Workflow.*.dll are empty shells) and no registry serves; IPNWorkFlow is built
// from these activities. Only the members the callers use, but the activities really run: a sequence
// runs its children in order, an IfElse runs its first branch whose condition holds, a CodeActivity
// raises ExecuteCode.
using System;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;

namespace System.Workflow.Activities
{
    /// <summary>
    /// A workflow whose activities run one after the other.
    /// </summary>
    public class SequentialWorkflowActivity : CompositeActivity
    {
        protected internal override void Execute(IServiceProvider provider)
        {
            ExecuteActivities(provider);
        }
    }

    /// <summary>
    /// Runs the handlers of its ExecuteCode event.
    /// </summary>
    public sealed class CodeActivity : Activity
    {
        /// <summary>
        /// Raised, with the activity as sender, when the activity runs.
        /// </summary>
        public event EventHandler ExecuteCode;

        protected internal override void Execute(IServiceProvider provider)
        {
            EventHandler handler = ExecuteCode;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Runs the first of its branches whose condition holds; a branch with no condition always holds.
    /// </summary>
    public sealed class IfElseActivity : CompositeActivity
    {
        protected internal override void Execute(IServiceProvider provider)
        {
            foreach (Activity activity in Activities)
            {
                IfElseBranchActivity branch = activity as IfElseBranchActivity;
                if (branch == null) throw new InvalidOperationException(string.Format("IfElse activity '{0}' can only hold IfElse branches, not '{1}'", Name, activity.Name));
                if (branch.Condition == null || branch.Condition.Evaluate(branch, provider))
                {
                    branch.Execute(provider);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// A branch of an IfElse activity: its activities run in order when its Condition holds.
    /// </summary>
    public sealed class IfElseBranchActivity : CompositeActivity
    {
        private ActivityCondition _condition;

        /// <summary>
        /// Gets or sets the condition of the branch; null makes it the else branch.
        /// </summary>
        public ActivityCondition Condition
        {
            get { return _condition; }
            set { _condition = value; }
        }

        protected internal override void Execute(IServiceProvider provider)
        {
            ExecuteActivities(provider);
        }
    }

    /// <summary>
    /// Carries the result of a CodeCondition.
    /// </summary>
    public sealed class ConditionalEventArgs : EventArgs
    {
        private bool _result;

        /// <summary>
        /// Gets or sets whether the condition holds.
        /// </summary>
        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }

    /// <summary>
    /// A condition computed by the handlers of its Condition event.
    /// </summary>
    public sealed class CodeCondition : ActivityCondition
    {
        /// <summary>
        /// Raised, with the activity that holds the condition as sender, to compute the result.
        /// </summary>
        public event EventHandler<ConditionalEventArgs> Condition;

        public override bool Evaluate(Activity activity, IServiceProvider provider)
        {
            if (activity == null) throw new ArgumentNullException("activity", "activity can't be null");
            ConditionalEventArgs e = new ConditionalEventArgs();
            EventHandler<ConditionalEventArgs> handler = Condition;
            if (handler != null)
            {
                handler(activity, e);
            }
            return e.Result;
        }
    }

    /// <summary>
    /// Runs a named rule set on the workflow; the rule set comes from RuleDefinitions.
    /// </summary>
    public sealed class PolicyActivity : Activity
    {
        private RuleSetReference _ruleSetReference;

        /// <summary>
        /// Gets or sets the rule set to run.
        /// </summary>
        public RuleSetReference RuleSetReference
        {
            get { return _ruleSetReference; }
            set { _ruleSetReference = value; }
        }

        protected internal override void Execute(IServiceProvider provider)
        {
            if (_ruleSetReference == null) throw new InvalidOperationException(string.Format("policy activity '{0}' has no RuleSetReference", Name));
            Activity workflow = RootActivity;
            RuleDefinitions.GetRuleSet(workflow.GetType(), _ruleSetReference.RuleSetName)(workflow);
        }
    }

    /// <summary>
    /// Holds the attached property that names a workflow exposed as a WCF service. Receiving messages
    /// (the activity itself) isn't part of this stand-in: nothing here hosts a service.
    /// </summary>
    public static class ReceiveActivity
    {
        /// <summary>
        /// The WorkflowServiceAttributes set on the workflow.
        /// </summary>
        public static readonly DependencyProperty WorkflowServiceAttributesProperty = DependencyProperty.Register("WorkflowServiceAttributes", typeof(System.ServiceModel.WorkflowServiceAttributes), typeof(ReceiveActivity));
    }
}
