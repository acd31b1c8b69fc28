// Stand-in for Microsoft.Web.Administration, the IIS 7+ configuration API, which no registry serves
// and which needs IIS itself. This machine has no IIS, so the server manager knows no application
// pools: pools are looked up by name and none is found; changes are kept in memory only.
using System;
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
    public enum ObjectState { Starting = 0, Started = 1, Stopping = 2, Stopped = 3, Unknown = 4 }

    public enum ManagedPipelineMode { Integrated = 0, Classic = 1 }

    public enum ProcessModelIdentityType { LocalSystem = 0, LocalService = 1, NetworkService = 2, SpecificUser = 3, ApplicationPoolIdentity = 4 }

    public class ProcessModel
    {
        public ProcessModelIdentityType IdentityType { get; set; }
    }

    public class ApplicationPool
    {
        private readonly ProcessModel _processModel = new ProcessModel();

        public ApplicationPool(string name)
        {
            Name = name;
            State = ObjectState.Stopped;
        }

        public string Name { get; private set; }
        public ProcessModel ProcessModel { get { return _processModel; } }
        public ManagedPipelineMode ManagedPipelineMode { get; set; }
        public string ManagedRuntimeVersion { get; set; }
        public ObjectState State { get; private set; }

        public ObjectState Start()
        {
            State = ObjectState.Started;
            return State;
        }
    }

    public class ApplicationPoolCollection : List<ApplicationPool>
    {
        /// <summary>
        /// The pool with the name, or null.
        /// </summary>
        public ApplicationPool this[string name]
        {
            get { return Find(p => String.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    /// <summary>
    /// The IIS server of this machine: there is none, so it has no application pools.
    /// </summary>
    public class ServerManager : IDisposable
    {
        private readonly ApplicationPoolCollection _applicationPools = new ApplicationPoolCollection();

        public ApplicationPoolCollection ApplicationPools
        {
            get { return _applicationPools; }
        }

        public void CommitChanges()
        {
        }

        public void Dispose()
        {
        }
    }
}
