/*
 * Bundles the HttpContext and the email body file path that IPNWorkflow needs, checking both once
 * in the constructor and exposing them only through getters, so an instance never holds a null
 * context or an empty path.
 */
using System;
using System.Web;

using MediaLibrarian.Core;

namespace MediaLibrarian.Workflows
{
    public class IPNWorkflowInput : IWorkflowInput
    {
        private String _emailSubscriptionPaymentNotCompletedFilePath;
        private HttpContext _httpContext;

        public IPNWorkflowInput(HttpContext httpContext, String emailSubscriptionPaymentNotCompletedFilePath)
        {
            if (httpContext == null)
            {
                throw new ArgumentNullException("httpContext", "Valid HttpContext is required to run IPNWorkflow");
            }

            // An empty string is rejected here as well as null, and both cases raise
            // ArgumentNullException.
            if (String.IsNullOrEmpty(emailSubscriptionPaymentNotCompletedFilePath))
            {
                throw new ArgumentNullException("emailSubscriptionPaymentNotCompletedFilePath", "Invalid path to email body for subscription not completed email which is required to run IPNWorkflow");
            }

            // The fields are set only after both checks pass and have no setters, so they stay
            // fixed for the object's lifetime.
            this._httpContext = httpContext;
            this._emailSubscriptionPaymentNotCompletedFilePath = emailSubscriptionPaymentNotCompletedFilePath;
        }

        public String EmailSubscriptionPaymentNotCompletedFilePath
        {
            get
            {
                return _emailSubscriptionPaymentNotCompletedFilePath;
            }
        }

        public HttpContext HttpContext
        {
            get
            {
                return _httpContext;
            }
        }
    }
}
