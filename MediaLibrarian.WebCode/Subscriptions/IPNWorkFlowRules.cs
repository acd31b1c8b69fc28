using System;
using System.Reflection;
using System.Workflow.Activities.Rules;
using MediaLibrarianCore;

namespace MediaLibrarian.Workflows
{
    /// <summary>
    /// The rules of IPNWorkFlow that its missing IPNWorkFlow.rules resource held: the conditions
    /// of its branches and the rule set "Rule Set1" of CheckValidObjectsActivity. Like WF3 rules
    /// they read the workflow's own members, private ones included.
    /// </summary>
    public static class IPNWorkFlowRules
    {
        private static readonly object _syncLock = new object();
        private static bool _isRegistered;

        /// <summary>
        /// Registers the rules with the WF3 rule definitions (once).
        /// </summary>
        public static void Register()
        {
            lock (_syncLock)
            {
                if (_isRegistered)
                    return;
                Type workflowType = typeof(IPNWorkFlow);
                FieldInfo validHandshake = privateField("_validHandshake");
                FieldInfo transactionType = privateField("_subscriptionTransactionType");
                Func<object, SubscriptionTransactionType> typeOf = workflow => (SubscriptionTransactionType)transactionType.GetValue(workflow);

                RuleDefinitions.Register(workflowType, "ValidHandshake", workflow => (bool)validHandshake.GetValue(workflow));
                RuleDefinitions.Register(workflowType, "TransactionSignupCondition", workflow => typeOf(workflow) == SubscriptionTransactionType.subscr_signup);
                RuleDefinitions.Register(workflowType, "TransactionPaymentCondition", workflow => typeOf(workflow) == SubscriptionTransactionType.subscr_payment);
                RuleDefinitions.Register(workflowType, "TransactionCancelCondition",
                    workflow => typeOf(workflow) == SubscriptionTransactionType.subscr_cancel || typeOf(workflow) == SubscriptionTransactionType.subscr_eot);
                RuleDefinitions.Register(workflowType, "PaymentCompletedCondition", workflow => ((IPNWorkFlow)workflow).Output.PaymentReceived);
                // IF Input or its HttpContext is missing THEN HandleInvalidHttpContext(), which throws.
                MethodInfo handleInvalidHttpContext = workflowType.GetMethod("HandleInvalidHttpContext", BindingFlags.Instance | BindingFlags.NonPublic);
                RuleDefinitions.RegisterRuleSet(workflowType, "Rule Set1", workflow =>
                {
                    IPNWorkflowInput input = ((IPNWorkFlow)workflow).Input;
                    if (input == null || input.HttpContext == null)
                        ((Action)Delegate.CreateDelegate(typeof(Action), workflow, handleInvalidHttpContext))();
                });
                _isRegistered = true;
            }
        }

        private static FieldInfo privateField(string name)
        {
            return typeof(IPNWorkFlow).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }
    }
}
