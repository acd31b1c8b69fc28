/*
 * Holds one settable flag telling whether payment was received; it is false until set.
 */
using System;

using MediaLibrarian.Core;

namespace MediaLibrarian.Workflows
{
    public class IPNWorkflowOutput
    {
        public Boolean PaymentReceived
        {
            get;
            set;
        }
    }
}
