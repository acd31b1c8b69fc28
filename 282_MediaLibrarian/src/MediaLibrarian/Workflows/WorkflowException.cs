/*
 * Exception for workflow failures that either wraps another exception, reusing its message, or
 * carries a plain message.
 */
using System;

namespace MediaLibrarian.Workflows
{
    public class WorkflowException : ApplicationException
    {
        /// <summary>
        /// A null actualException throws here, because its Message is read before the base
        /// constructor runs.
        /// </summary>
        public WorkflowException(Exception actualException)
            : base(actualException.Message, actualException)
        {
        }

        public WorkflowException(string message)
            : base(message)
        {
        }

    }
}
