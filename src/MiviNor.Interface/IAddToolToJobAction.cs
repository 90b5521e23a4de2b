namespace MiviNor.Interface
{
    /// <summary>
    /// Actions that deal with adding a tool to a job require a lowest common denominator comprising both
    /// synchronous and asynchronous parts.  The purpose of this interface is to provide the base for
    /// an abstract, template-method pattern base class that contains the common behavior.
    /// </summary>
    public interface IAddToolToJobAction
    {
        /// <summary>
        /// Performs the app-specific portion of adding the tool to the job. This is a template method
        /// to allow the base class to perform the common part.
        /// </summary>
        object PerformAddOrCopyOperation(IJob targetJob);

        /// <summary>
        /// Performs the aftermath of the operation.
        /// </summary>
        bool AfterAddOrCopyOperation(object result, IJob targetJob);
    }
}
