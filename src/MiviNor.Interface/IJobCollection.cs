namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates a collection of jobs.
    /// </summary>
    public interface IJobCollection : INavigationPointer
    {
        /// <summary>
        /// Starts the job management.
        /// </summary>
        void StartJobManagement();

        /// <summary>
        /// Initiates "Editing Mode".
        /// </summary>
        /// <param name="job"></param>
        /// <remarks>
        /// This operation notifies the interested parties that "Edit Mode" of the job has been initiated.
        /// 1. Only a single job can be in "Edit Mode" at a given time.
        /// 2. The routine matching the given job with <see cref="INavigationPointer.TopNavigationPointer"/> and
        /// updating that job requires the uploading of the job. Other jobs can only be updated locally.
        /// 3. The call should be followed by <see cref="INavigationPointer.SetPointerToSelf"/> for proper handling of events.
        /// Note: This call assumes "current" disposition.
        /// </remarks>
        void StartEditingJob(IJob job);

        /// <summary>
        /// Using this routine for initiating "Editing Mode" for the assemblies the in easiest way.
        /// </summary>
        /// <param name="job"></param>
        /// <remarks>
        /// This operation notifies the interested parties that "Edit Mode" of the assemblies has been initiated.
        /// 1. Only a single job can be in "Edit Mode" at a given time.
        /// 2. The routine matching the given job with <see cref="INavigationPointer.TopNavigationPointer"/> and
        /// updating that job requires the uploading of the job. Other jobs can only be updated locally.
        /// 3. The call should be followed by <see cref="INavigationPointer.SetPointerToSelf"/> for proper handling of events.
        /// Note: This call assumes "current" disposition.
        /// </remarks>
        void StartEditingJobAssemblies(IJob job);

        /// <summary>
        /// Using this routine for initiating "Editing Mode" for the tool assemblies the in easiest way.
        /// </summary>
        /// <param name="job"></param>
        /// <remarks>
        /// This operation notifies the interested parties that "Edit Mode" of the assemblies has been initiated.
        /// 1. Only a single job can be in "Edit Mode" at a given time.
        /// 2. The routine matching the given job with <see cref="INavigationPointer.TopNavigationPointer"/> and
        /// updating that job requires the uploading of the job. Other jobs can only be updated locally.
        /// 3. The call should be followed by <see cref="INavigationPointer.SetPointerToSelf"/> for proper handling of events.
        /// Note: This call assumes "current" disposition.
        /// </remarks>
        void StartEditingJobToolAssemblies(IJob job);

        /// <summary>
        /// Starts the editing workholding assemblies.
        /// </summary>
        /// <param name="job"></param>
        /// <remarks>
        /// This operation notifies the interested parties that "Edit Mode" of the assemblies has been initiated.
        /// 1. Only a single job can be in "Edit Mode" at a given time.
        /// 2. The routine matching the given job with <see cref="INavigationPointer.TopNavigationPointer"/> and
        /// updating that job requires the uploading of the job. Other jobs can only be updated locally.
        /// 3. The call should be followed by <see cref="INavigationPointer.SetPointerToSelf"/> for proper handling of events.
        /// Note: This call assumes "current" disposition.
        /// </remarks>
        void StartEditingJobWorkholdingAssemblies(IJob job);

        /// <summary>
        /// Initiates job assembly "Editing" in "Edit Mode".
        /// </summary>
        /// <remarks>
        /// This operation notifies the interested parties that "Edit Mode" of the feature has been initiated.
        /// Only a single job can be in "Edit Mode" at a given time.
        /// The routine matching the given job with <see cref="INavigationPointer.TopNavigationPointer"/> and
        /// updating that job requires the uploading of the job. Other jobs can only be updated locally.
        /// The call should be followed by <see cref="INavigationPointer.SetPointerToSelf"/> for proper handling of events.
        /// </remarks>
        /// <param name="job"></param>
        void StartEditingJobFeatures(IJob job);

        /// <summary>
        /// Resets the history.
        /// </summary>
        /// <param name="job">The job.</param>
        void ResetHistory(IJob job = null);

        /// <summary>
        /// Starts the add new machine.
        /// </summary>
        /// <param name="job">The job.</param>
        void StartAddNewMachine(IJob job);
    }
}
