// Stand-in for System.Workflow.Runtime and System.Workflow.Runtime.Hosting (Windows Workflow
// Foundation 3, WF3), which Mono never shipped (its System.Workflow.*.dll are empty shells) and no
// registry serves; WorkflowHelper and Global.asax run workflows through it. Only the members the
// callers use. A workflow runs to its end in one go (no persistence, no waiting activities): on the
// thread that calls ManualWorkflowSchedulerService.RunWorkflow, or on a thread-pool thread when the
// runtime has no manual scheduler.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime.Hosting;

namespace System.Workflow.Runtime
{
    /// <summary>
    /// Hosts workflows: creates them, runs them with its services and reports how they ended.
    /// </summary>
    public class WorkflowRuntime : IServiceProvider, IDisposable
    {
        private readonly object _syncLock = new object();
        private readonly List<object> _services = new List<object>();
        private readonly Dictionary<Guid, WorkflowInstance> _instances = new Dictionary<Guid, WorkflowInstance>();
        private bool _isStarted;
        private bool _isDisposed;

        /// <summary>
        /// Raised, with the runtime as sender, when a workflow has run to its end.
        /// </summary>
        public event EventHandler<WorkflowCompletedEventArgs> WorkflowCompleted;

        /// <summary>
        /// Raised, with the runtime as sender, when an activity of a workflow threw.
        /// </summary>
        public event EventHandler<WorkflowTerminatedEventArgs> WorkflowTerminated;

        /// <summary>
        /// Adds a service (such as a ManualWorkflowSchedulerService); not while the runtime is started.
        /// </summary>
        public void AddService(object service)
        {
            if (service == null) throw new ArgumentNullException("service", "service can't be null");
            lock (_syncLock)
            {
                checkNotDisposed();
                if (_isStarted) throw new InvalidOperationException("services can't be added while the runtime is started");
                if (_services.Contains(service)) throw new InvalidOperationException("the service has been added already");
                ManualWorkflowSchedulerService scheduler = service as ManualWorkflowSchedulerService;
                if (scheduler != null)
                {
                    if (scheduler.Runtime != null) throw new InvalidOperationException("the scheduler belongs to another runtime");
                    scheduler.Runtime = this;
                }
                _services.Add(service);
            }
        }

        /// <summary>
        /// Gets the first added service of the type, or null.
        /// </summary>
        public T GetService<T>()
        {
            return (T)GetService(typeof(T));
        }

        /// <summary>
        /// Gets the first added service of the type, or null.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == null) throw new ArgumentNullException("serviceType", "serviceType can't be null");
            lock (_syncLock)
            {
                checkNotDisposed();
                foreach (object service in _services)
                {
                    if (serviceType.IsInstanceOfType(service)) return service;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts the runtime.
        /// </summary>
        public void StartRuntime()
        {
            lock (_syncLock)
            {
                checkNotDisposed();
                _isStarted = true;
            }
        }

        /// <summary>
        /// Stops the runtime; the workflows created and not yet run are dropped.
        /// </summary>
        public void StopRuntime()
        {
            lock (_syncLock)
            {
                checkNotDisposed();
                _isStarted = false;
                _instances.Clear();
            }
        }

        /// <summary>
        /// Stops the runtime and releases it; it can't be used afterwards.
        /// </summary>
        public void Dispose()
        {
            lock (_syncLock)
            {
                _isStarted = false;
                _instances.Clear();
                _isDisposed = true;
            }
        }

        /// <summary>
        /// Creates a workflow of the type (starting the runtime when it isn't) and sets each named
        /// argument on the workflow's public property of that name. It runs once started and scheduled.
        /// </summary>
        public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues)
        {
            if (workflowType == null) throw new ArgumentNullException("workflowType", "workflowType can't be null");
            if (!typeof(Activity).IsAssignableFrom(workflowType) || workflowType.IsAbstract || workflowType.GetConstructor(Type.EmptyTypes) == null)
                throw new ArgumentException(string.Format("{0} must be a concrete activity with a public parameterless constructor", workflowType.FullName), "workflowType");
            StartRuntime();
            Activity workflow = (Activity)Activator.CreateInstance(workflowType);
            if (namedArgumentValues != null)
            {
                foreach (KeyValuePair<string, object> argument in namedArgumentValues)
                {
                    PropertyInfo property = workflowType.GetProperty(argument.Key, BindingFlags.Public | BindingFlags.Instance);
                    if (property == null || !property.CanWrite || property.GetSetMethod() == null)
                        throw new ArgumentException(string.Format("workflow {0} has no public settable property named '{1}'", workflowType.FullName, argument.Key), "namedArgumentValues");
                    property.SetValue(workflow, argument.Value, null);
                }
            }
            workflow.IsCreated = true;
            WorkflowInstance instance = new WorkflowInstance(this, Guid.NewGuid(), workflow);
            lock (_syncLock)
            {
                checkNotDisposed();
                _instances.Add(instance.InstanceId, instance);
            }
            return instance;
        }

        /// <summary>
        /// Marks the workflow started; without a manual scheduler it is run on a thread-pool thread.
        /// </summary>
        internal void StartWorkflow(WorkflowInstance instance)
        {
            lock (_syncLock)
            {
                checkNotDisposed();
                if (!_isStarted) throw new InvalidOperationException("the runtime is not started");
                if (!_instances.ContainsKey(instance.InstanceId)) throw new InvalidOperationException(string.Format("workflow {0} has already run or was dropped", instance.InstanceId));
                if (instance.IsStarted) throw new InvalidOperationException(string.Format("workflow {0} has already been started", instance.InstanceId));
                instance.IsStarted = true;
            }
            if (GetService<ManualWorkflowSchedulerService>() == null)
            {
                ThreadPool.QueueUserWorkItem(state => RunWorkflow(instance.InstanceId));
            }
        }

        /// <summary>
        /// Runs the started workflow to its end on the calling thread and raises WorkflowCompleted or,
        /// when an activity throws, WorkflowTerminated. False when there is no such started workflow.
        /// </summary>
        internal bool RunWorkflow(Guid instanceId)
        {
            WorkflowInstance instance;
            lock (_syncLock)
            {
                checkNotDisposed();
                if (!_instances.TryGetValue(instanceId, out instance) || !instance.IsStarted) return false;
                _instances.Remove(instanceId);
            }
            Activity workflow = instance.Workflow;
            try
            {
                workflow.Execute(this);
            }
            catch (Exception ex)
            {
                EventHandler<WorkflowTerminatedEventArgs> terminated = WorkflowTerminated;
                if (terminated != null)
                {
                    terminated(this, new WorkflowTerminatedEventArgs(instance, ex));
                }
                return true;
            }
            EventHandler<WorkflowCompletedEventArgs> completed = WorkflowCompleted;
            if (completed != null)
            {
                completed(this, new WorkflowCompletedEventArgs(instance, getOutputParameters(workflow)));
            }
            return true;
        }

        /// <summary>
        /// Gets the values of the workflow's own public readable properties (not those of the activity
        /// classes it derives from), by property name.
        /// </summary>
        private static Dictionary<string, object> getOutputParameters(Activity workflow)
        {
            Dictionary<string, object> outputs = new Dictionary<string, object>();
            foreach (PropertyInfo property in workflow.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetGetMethod() != null && property.GetIndexParameters().Length == 0
                    && property.DeclaringType.Assembly != typeof(Activity).Assembly)
                {
                    outputs[property.Name] = property.GetValue(workflow, null);
                }
            }
            return outputs;
        }

        private void checkNotDisposed()
        {
            if (_isDisposed) throw new ObjectDisposedException("WorkflowRuntime");
        }
    }

    /// <summary>
    /// A workflow created by a runtime.
    /// </summary>
    public sealed class WorkflowInstance
    {
        private readonly WorkflowRuntime _runtime;
        private readonly Guid _instanceId;
        private readonly Activity _workflow;

        internal WorkflowInstance(WorkflowRuntime runtime, Guid instanceId, Activity workflow)
        {
            _runtime = runtime;
            _instanceId = instanceId;
            _workflow = workflow;
        }

        /// <summary>
        /// Gets the id of the workflow.
        /// </summary>
        public Guid InstanceId
        {
            get { return _instanceId; }
        }

        /// <summary>
        /// Starts the workflow; with a ManualWorkflowSchedulerService it runs when RunWorkflow is called.
        /// </summary>
        public void Start()
        {
            _runtime.StartWorkflow(this);
        }

        internal Activity Workflow
        {
            get { return _workflow; }
        }

        internal bool IsStarted { get; set; }
    }

    /// <summary>
    /// Tells which workflow an event is about.
    /// </summary>
    public class WorkflowEventArgs : EventArgs
    {
        private readonly WorkflowInstance _workflowInstance;

        internal WorkflowEventArgs(WorkflowInstance workflowInstance)
        {
            _workflowInstance = workflowInstance;
        }

        /// <summary>
        /// Gets the workflow the event is about.
        /// </summary>
        public WorkflowInstance WorkflowInstance
        {
            get { return _workflowInstance; }
        }
    }

    /// <summary>
    /// Tells that a workflow has run to its end, with the values of its properties.
    /// </summary>
    public class WorkflowCompletedEventArgs : WorkflowEventArgs
    {
        private readonly Dictionary<string, object> _outputParameters;

        internal WorkflowCompletedEventArgs(WorkflowInstance workflowInstance, Dictionary<string, object> outputParameters)
            : base(workflowInstance)
        {
            _outputParameters = outputParameters;
        }

        /// <summary>
        /// Gets the values of the workflow's public readable properties at its end, by property name.
        /// </summary>
        public Dictionary<string, object> OutputParameters
        {
            get { return _outputParameters; }
        }
    }

    /// <summary>
    /// Tells that an activity of a workflow threw, which ended the workflow.
    /// </summary>
    public class WorkflowTerminatedEventArgs : WorkflowEventArgs
    {
        private readonly Exception _exception;

        internal WorkflowTerminatedEventArgs(WorkflowInstance workflowInstance, Exception exception)
            : base(workflowInstance)
        {
            _exception = exception;
        }

        /// <summary>
        /// Gets the exception the activity threw.
        /// </summary>
        public Exception Exception
        {
            get { return _exception; }
        }
    }
}

namespace System.Workflow.Runtime.Hosting
{
    /// <summary>
    /// Lets the host run its started workflows on its own thread, one RunWorkflow call each.
    /// </summary>
    public class ManualWorkflowSchedulerService
    {
        private WorkflowRuntime _runtime;

        /// <summary>
        /// Gets the runtime the service was added to.
        /// </summary>
        internal WorkflowRuntime Runtime
        {
            get { return _runtime; }
            set { _runtime = value; }
        }

        /// <summary>
        /// Runs the started workflow to its end on the calling thread; false when there is no such started workflow.
        /// </summary>
        public bool RunWorkflow(Guid workflowInstanceId)
        {
            if (_runtime == null) throw new InvalidOperationException("the scheduler has not been added to a runtime");
            return _runtime.RunWorkflow(workflowInstanceId);
        }
    }
}
