namespace MediaLibrarian.Core
{
    /// <summary>
    /// The input of a workflow run by WorkflowHelper.
    /// </summary>
    public interface IWorkflowInput
    {
    }
}
