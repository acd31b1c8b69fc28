using System;
using System.Web;
using System.Workflow.Runtime;
using MediaLibrarian.Workflows;

namespace MediaLibrarian.WebCode.HttpHandlers
{
    /// <summary>
    /// The endpoint PayPal posts its notifications (IPN) to, URLs.PayPalIPNURL: runs IPNWorkFlow
    /// on the request in the application's synchronous workflow runtime and answers 200, which
    /// tells PayPal the notification arrived. A notification the workflow refuses (WorkflowException)
    /// ends it; the reason is written to the event log. Any other failure fails the request, so
    /// PayPal sends the notification again.
    /// </summary>
    public class PayPalIPNHandler : IHttpHandler
    {
        public const string WorkflowRuntimeApplicationKey = "GlobalSynchronousWorkflowRuntime";
        public const string EmailSubscriptionPaymentNotCompletedFilePath = "~/Templates/emails/email_subscription_payment_not_completed.txt";

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            if (context == null) throw new ArgumentNullException("context", "context can't be null");
            if (context.Request.HttpMethod != "POST")
            {
                context.Response.StatusCode = 405;
                return;
            }
            var runtime = context.Application[WorkflowRuntimeApplicationKey] as WorkflowRuntime;
            if (runtime == null)
                throw new InvalidOperationException("The application's workflow runtime isn't started.");

            IPNWorkFlowRules.Register();
            try
            {
                WorkflowHelper.Instance.ExecuteWorkflow<IPNWorkFlow, IPNWorkflowInput, IPNWorkflowOutput>(runtime,
                    new IPNWorkflowInput(context, EmailSubscriptionPaymentNotCompletedFilePath));
            }
            catch (WorkflowException)
            {
                // refused: already logged by the workflow helper
            }
            context.Response.ContentType = "text/plain";
        }
    }
}
