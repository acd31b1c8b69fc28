/*
 * Declares two ways to run a workflow on a runtime the caller supplies: by type with named
 * properties, or by typed request and response.
 */
using System;
using System.Collections.Generic;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;

namespace MediaLibrarian.Workflows
{
    public interface IWorkflowHelper
    {
        void ExecuteWorkflow(WorkflowRuntime runtime, Type workflowType, Dictionary<string, object> properties);
        /// <summary>
        /// TResponse needs a parameterless constructor so that a reference-type response can be
        /// created before the workflow runs.
        /// </summary>
        TResponse ExecuteWorkflow<TWorkflow, TRequest, TResponse>(WorkflowRuntime runtime, TRequest request) where TResponse : new();
    }
}
