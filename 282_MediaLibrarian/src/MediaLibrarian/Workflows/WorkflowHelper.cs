using System;
using System.Collections.Generic;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using MediaLibrarianCore;

namespace MediaLibrarian.Workflows
{
    /// <summary>
    /// Helper class for executing workflows.
    /// </summary>
    public sealed class WorkflowHelper : IWorkflowHelper
    {
        #region Singleton Pattern
        /// <summary>
        /// Guards the one-time creation of the shared instance in Instance.
        /// </summary>
        private static readonly object _syncLock = new object();
        private static WorkflowHelper _instance;

        private WorkflowHelper()
        {
        }

        /// <summary>
        /// Gets the singleton instance of the class.
        /// </summary>
        public static WorkflowHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The null check is repeated inside the lock because two threads can both pass
                    // the first check, and only one of them may create the instance.
                    lock (_syncLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new WorkflowHelper();
                        }
                    }
                }
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Creates the default World Flow Runtime with a Manual Workflow Scheduler Service.
        /// </summary>
        /// <returns></returns>
        public WorkflowRuntime CreateDefaultRuntime()
        {
            // Create the default runtime
            WorkflowRuntime rt = new WorkflowRuntime();

            // Create and add the workflow schedular
            ManualWorkflowSchedulerService wss = new ManualWorkflowSchedulerService();
            // ExecuteWorkflow looks this service up from the runtime, so every runtime passed to
            // it must have a manual scheduler added. With this scheduler a workflow runs on the
            // calling thread only when RunWorkflow is called.
            rt.AddService(wss);

            // Start the runtime
            rt.StartRuntime();

            return rt;
        }

        /// <summary>
        /// Tears down the specified workflow runtime.
        /// </summary>
        /// <param name="workflowRuntime">The workflow runtime to tear down.</param>
        public void TerminateDefaultRuntime(WorkflowRuntime workflowRuntime)
        {
            // Stop the runtime
            workflowRuntime.StopRuntime();

            // Cleanup the runtime
            workflowRuntime.Dispose();
        }

        /// <summary>
        /// Execute a Workflow with the Input and Return the Output
        /// </summary>
        /// <typeparam name="TWorkflow"></typeparam>
        /// <typeparam name="TInput"></typeparam>
        /// <typeparam name="TOutput"></typeparam>
        /// <param name="workflowRuntime"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        public TOutput ExecuteWorkflow<TWorkflow, TInput, TOutput>(WorkflowRuntime workflowRuntime, TInput input)
            where TOutput : new()
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            properties.Add("Input", input);
            // For a value type the default value is used. For a reference type a new instance is
            // created and put under "Output"; whatever the workflow leaves there is returned.
            TOutput result = default(TOutput) != null ? default(TOutput) : new TOutput();
            properties.Add("Output", result);
            ExecuteWorkflow(workflowRuntime, typeof(TWorkflow), properties);
            return (TOutput)properties["Output"];
        }


        /// <summary>
        /// Execute a Workflow with the Input and Return the Output
        /// </summary>
        public void ExecuteWorkflow(WorkflowRuntime workflowRuntime, Type workflowType, Dictionary<string, object> properties)
        {
            // Get the Manual Work FLow Scheduler from the Workflow Runtime
            ManualWorkflowSchedulerService wss = workflowRuntime.GetService<ManualWorkflowSchedulerService>();

            // Create the Instance of the Workflow.
            WorkflowInstance workflow = workflowRuntime.CreateWorkflow(workflowType, properties);

            // Start the workflow
            workflow.Start();

            // Set the Workflow Completed Event Handler to update our output object with the value
            Guid instanceGUID = workflow.InstanceId;
            // The runtime raises WorkflowCompleted for every workflow it hosts, so the instance id
            // filters out the others. Only output names already present in the dictionary are
            // copied back; any other output parameters are dropped.
            EventHandler<WorkflowCompletedEventArgs> completedHandler = (object o, WorkflowCompletedEventArgs e) =>
            {
                if (e.WorkflowInstance.InstanceId == instanceGUID)
                    foreach (KeyValuePair<string, object> pair in e.OutputParameters)
                        if (properties.ContainsKey(pair.Key))
                            properties[pair.Key] = pair.Value;
            };
            // Subscribing after Start still catches completion, because nothing runs until
            // RunWorkflow below.
            workflowRuntime.WorkflowCompleted += completedHandler;

            // Set the Terminated Event Handler
            workflowRuntime.WorkflowTerminated += workflowRuntime_WorkflowTerminated;
            Exception terminatingException = null;
            EventHandler<WorkflowTerminatedEventArgs> terminatedHandler = (object o, WorkflowTerminatedEventArgs e) =>
            {
                if (e.WorkflowInstance.InstanceId == instanceGUID)
                    terminatingException = e.Exception;
            };
            workflowRuntime.WorkflowTerminated += terminatedHandler;

            // Run the Workflow using the ManuelWorkFlowShedular
            wss.RunWorkflow(workflow.InstanceId);

            // Remove the Event Handlers
            workflowRuntime.WorkflowCompleted -= completedHandler;
            // Both handlers are removed so the runtime keeps no reference to this call's
            // dictionary and later workflows do not raise duplicate log entries.
            workflowRuntime.WorkflowTerminated -= workflowRuntime_WorkflowTerminated;
            workflowRuntime.WorkflowTerminated -= terminatedHandler;

            // A terminated workflow ends the call with the exception that terminated it (after it
            // is logged), so the caller never takes the default output for a result.
            if (terminatingException != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(terminatingException).Throw();
        }

        /// <summary>
        /// Logs the workflow's instance id and the terminating exception's message as an error
        /// entry.
        /// </summary>
        private void workflowRuntime_WorkflowTerminated(object sender, WorkflowTerminatedEventArgs e)
        {
            // Write the Exception to the Event Log
            EventLogManager.Instance.WriteEntry("Workflow:" + e.WorkflowInstance.InstanceId.ToString(), EventLogType.Error, "Workflow Terminated", null, e.Exception.Message);
        }
    }
}
