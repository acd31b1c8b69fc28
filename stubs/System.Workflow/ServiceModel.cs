// Stand-in for System.ServiceModel.WorkflowServiceAttributes from System.WorkflowServices.dll (the WCF
// side of Windows Workflow Foundation 3), which Mono never shipped and no registry serves. IPNWorkFlow
// only records these names on itself; no service is hosted.
using System;

namespace System.ServiceModel
{
    /// <summary>
    /// The service names of a workflow exposed as a WCF service.
    /// </summary>
    public sealed class WorkflowServiceAttributes
    {
        private string _configurationName;
        private string _name;

        /// <summary>
        /// Gets or sets the name of the service's configuration element.
        /// </summary>
        public string ConfigurationName
        {
            get { return _configurationName; }
            set { _configurationName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the service.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
