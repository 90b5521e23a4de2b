using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.Interface.NcMachine;
using Constants = MiviNor.Enumerations.Constants;
using Enum = MiviNor.Enumerations.Enum;
using User = MiviNor.Enumerations.User;

namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates a job with all of its tool assemblies and features
    /// </summary>
    public interface IJob : INavigationPointer
    {
        #region Properties

        /// <summary>
        /// Gets or sets job information.
        /// </summary>
        /// <value>
        /// The unique information of the job.
        /// </value>
        IJobInfoExtended Info { get; set; }

        /// <summary>
        /// Holds all of the assemblies.
        /// </summary>
        /// <remarks>
        /// This list is a flat list of all assemblies, both tool and workholding.
        /// Separate lists are also maintained for each assembly group type.
        /// </remarks>
        IAssemblyCollection JobAssemblies { get; }

        /// <summary>
        /// Gets the tool assemblies.
        /// </summary>
        /// <value>
        /// The tool assemblies.
        /// </value>
        IToolAssemblyCollection ToolAssemblies { get; }

        /// <summary>
        /// Gets the workholding assemblies.
        /// </summary>
        /// <value>
        /// The workholding assemblies.
        /// </value>
        IWorkholdingAssemblyCollection WorkholdingAssemblies { get; }

        /// <summary>
        /// Gets or sets the currently active tool assembly.
        /// </summary>
        /// <value>
        /// The current tool assembly.
        /// </value>
        IToolAssembly CurrentToolAssembly { get; set; }

        /// <summary>
        /// Gets a value indicating whether this object is the current pointer.
        /// </summary>
        bool IsCurrent { get; }


        /// <summary>
        /// Determines whether to update "History Navigation".
        /// </summary>
        /// <returns>
        /// When <c>true</c>, switching tab pages will not change the navigation history;
        /// when <c>false</c>, switching tab pages will change the history.
        /// </returns>
        bool UpdateHistoryNavigation { get; set; }

        /// <summary>
        /// Determines whether [is industry solution template job] [the specified job].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is industry solution template job] [the specified job]; otherwise, <c>false</c>.
        /// </returns>
        bool IsIndustrySolutionTemplateJob { get; set; }

        #endregion Properties

        #region General Operations
        /// <summary>
        /// Add a new tool assembly to the job.
        /// </summary>
        /// <param name="toolAssemblyInfoExtended"></param>
        /// <param name="markAsTemp"></param>
        /// <returns>The new fully populated assembly.</returns>
        IToolAssembly AddToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended, bool markAsTemp = false);

        /// <summary>
        /// Adds a temporary copy of a tool assembly to the job.
        /// </summary>
        /// <param name="toolAsembly">The tool asembly.</param>
        /// <param name="toolItemToExclude">The tool item to exclude.</param>
        /// <returns>IToolAssembly.</returns>
        IToolAssembly AddTempToolAssemblyAsCopy(IToolAssembly toolAsembly, IToolItem toolItemToExclude);

        /// <summary>
        /// Add a new temporary tool assembly to the job.
        /// </summary>
        /// <returns>IToolAssembly.</returns>
        IToolAssembly AddTempToolAssembly();

        /// <summary>
        /// Delete a tool assembly from the job.
        /// </summary>
        /// <param name="toolAssemblyInfoExtended"></param>
        void DeleteToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended);

        /// <summary>
        /// Deletes the tool assemblies.
        /// </summary>
        /// <param name="toolAssemblyInfoExtended"></param>
        /// <returns>
        /// List of tool assemblies failed to delete along with the reason.
        /// </returns>
        List<IDeleteOperationResult> DeleteToolAssemblies(List<IToolAssemblyInfoExtended> toolAssemblyInfoExtended);


        /// <summary>
        /// Updated a new tool assembly to the job.
        /// </summary>
        /// <param name="toolAssembly">The assembly being updated.</param>
        /// <param name="newAssemblyInfoExtended"></param>
        /// <param name="refreshAssemblyFromServer"></param>
        void UpdateToolAssembly(IToolAssembly toolAssembly, IToolAssemblyInfoExtended newAssemblyInfoExtended, bool refreshAssemblyFromServer = true);

        /// <summary>
        /// Expands or collapses all the tool assemblies.
        /// </summary>
        /// <param name="jobId">The unique identifier of the job.</param>
        /// <param name="isCollapsed">if ths tool <c>true</c> collapse all tool assemblies, otherwise <c>false</c>.</param>
        /// <returns>
        ///   <c>true</c> if all of the tool assemblies [is expanded or collapsed] [was successful] [the specified is collapsed]; otherwise, <c>false</c>.
        /// </returns>
        bool ExpandCollapseAllToolAssemblies(long jobId, bool isCollapsed);

        /// <summary>
        /// Changes the image.
        /// </summary>
        /// <param name="imagePath">The image path.</param>
        /// <returns>true - success,false - fail</returns>
        bool ChangeImage(string imagePath);

        /// <summary>
        /// Purges the tool assembly by the specified tool assembly information extended.
        /// </summary>
        /// <param name="toolAssemblyInfoExtended">The tool assembly information extended.</param>
        void PurgeToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended);

        /// <summary>
        /// Recovers the deleted tool assembly.
        /// </summary>
        /// <param name="toolAssemblyInfoExtended">The tool assembly information extended.</param>
        void RecoverToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended);

        /// <summary>
        /// Reports a problem with the tool assembly.
        /// </summary>
        /// <param name="toolAssembly"></param>
        /// <param name="reportProblemEnum"></param>
        /// <param name="problemDesc"></param>
        /// <param name="additionalInfo"></param>
        bool ReportAssemblyProblem(IToolAssembly toolAssembly, Constants.ReportProblemEnum reportProblemEnum,
            string problemDesc, List<string> additionalInfo);

        /// <summary>
        /// Recovers the tool assemblies.
        /// </summary>
        /// <param name="toolAssembliesIds"></param>
        void RecoverToolAssemblies(List<long> toolAssembliesIds);

        /// <summary>
        /// Determines whether the tool assembly is purged.
        /// </summary>
        /// <param name="toolAssembly"></param>
        /// <returns>
        ///   <c>true</c> if the tool assembly is purged; otherwise, <c>false</c>.
        /// </returns>
        bool IsToolAssemblyPurged(IToolAssembly toolAssembly);

        /// <summary>
        /// Copies the tool assembly.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns></returns>
        IToolAssembly CopyToolAssembly(IToolAssembly assembly);

        /// <summary>
        /// Copies the tool assemblies.
        /// </summary>
        /// <param name="assemblies">The assemblies.</param>
        /// <returns></returns>
        List<long> CopyToolAssemblies(List<IToolAssembly> assemblies);

        /// <summary>
        /// Initiates "Editing Mode".
        /// </summary>
        /// <remarks>
        /// This operation notifies the interested parties that "Edit Mode" of the job has been initiated.
        /// 1. Only a single job can be in "Edit Mode" at a given time.
        /// 2. The routine matching the given job with <see cref="INavigationPointer.TopNavigationPointer"/> and
        /// updating that job requires the uploading of the job. Other jobs can only be updated locally.
        /// 3. The call should be followed by <see cref="INavigationPointer.SetPointerToSelf"/> for proper handling of events.
        /// Note: This call assumes "current" disposition.
        /// </remarks>
        void StartEditing();


        /// <summary>
        /// Using this routine for initiating "Editing Mode" for the assemblies the in easiest way.
        /// </summary>
        /// <remarks>
        /// This operation notifies the interested parties that "Edit Mode" of the assemblies has been initiated.
        /// 1. Only a single job can be in "Edit Mode" at a given time.
        /// 2. The routine matching the given job with <see cref="INavigationPointer.TopNavigationPointer"/> and
        /// updating that job requires the uploading of the job. Other jobs can only be updated locally.
        /// 3. The call should be followed by <see cref="INavigationPointer.SetPointerToSelf"/> for proper handling of events.
        /// Note: This call assumes "current" disposition.
        /// </remarks>
        /// <param name="activeAssemblyId">Id of an assembly that should be marked as active of null if no active assembly is to be marked.</param>
        void StartEditingAssemblies(long activeAssemblyId = 0);

        /// <summary>
        /// Using this routine for initiating "Editing Mode" for the assemblies the in easiest way.
        /// </summary>
        /// <remarks>
        /// This operation notifies the interested parties that "Edit Mode" of the assemblies has been initiated.
        /// 1. Only a single job can be in "Edit Mode" at a given time.
        /// 2. The routine matching the given job with <see cref="INavigationPointer.TopNavigationPointer"/> and
        /// updating that job requires the uploading of the job. Other jobs can only be updated locally.
        /// 3. The call should be followed by <see cref="INavigationPointer.SetPointerToSelf"/> for proper handling of events.
        /// Note: This call assumes "current" disposition.
        /// </remarks>
        /// <param name="libraryType">Library Type.</param>
        /// <param name="activeAssemblyId">Id of an assembly that should be marked as active of null if no active assembly is to be marked.</param>
        void StartEditingAssemblies(User.ToolLibraryType libraryType, long activeAssemblyId = 0);

        /// <summary>
        /// Using this routine for initiating "Editing Mode" for tool assemblies the in easiest way.
        /// </summary>
        /// <remarks>
        /// This operation notifies the interested parties that "Edit Mode" of the assemblies has been initiated.
        /// 1. Only a single job can be in "Edit Mode" at a given time.
        /// 2. The routine matching the given job with <see cref="INavigationPointer.TopNavigationPointer"/> and
        /// updating that job requires the uploading of the job. Other jobs can only be updated locally.
        /// 3. The call should be followed by <see cref="INavigationPointer.SetPointerToSelf"/> for proper handling of events.
        /// Note: This call assumes "current" disposition.
        /// </remarks>
        /// <param name="activeAssemblyId">Id of an assembly that should be marked as active of null if no active assembly is to be marked.</param>
        void StartEditingToolAssemblies(long activeAssemblyId = 0);

        /// <summary>
        /// Using this routine for initiating "Editing Mode" for workholding assemblies the in easiest way.
        /// </summary>
        /// <remarks>
        /// This operation notifies the interested parties that "Edit Mode" of the assemblies has been initiated.
        /// 1. Only a single job can be in "Edit Mode" at a given time.
        /// 2. The routine matching the given job with <see cref="INavigationPointer.TopNavigationPointer"/> and
        /// updating that job requires the uploading of the job. Other jobs can only be updated locally.
        /// 3. The call should be followed by <see cref="INavigationPointer.SetPointerToSelf"/> for proper handling of events.
        /// Note: This call assumes "current" disposition.
        /// </remarks>
        /// <param name="activeAssemblyId">Id of an assembly that should be marked as active of null if no active assembly is to be marked.</param>
        void StartEditingWorkholdingAssemblies(long activeAssemblyId = 0);

        /// <summary>
        /// Reorder tool assemblies.
        /// </summary>
        /// <param name="assemblyIds"></param>
        /// <param name="toolLibraryType"></param>
        /// <returns></returns>
        bool ReorderToolAssemblies(IList<long> assemblyIds, User.ToolLibraryType toolLibraryType = default(User.ToolLibraryType));

        #endregion General Operations

        #region Features

        /// <summary>
        /// Holds all of the features.
        /// </summary>
        IFeatureCollection Features { get; }

        /// <summary>
        /// Gets or sets the currently selected feature.
        /// </summary>
        /// <remarks>
        /// Only a single feature can be "Selected" at a given time.
        /// </remarks>
        IFeature CurrentFeature { get; set; }

        /// <summary>
        /// Gets or sets the assembly collection pointer.
        /// </summary>
        /// <value>
        /// The assembly collection pointer.
        /// </value>
        IAssemblyCollection AssemblyCollectionPointer { get; }

        /// <summary>
        /// Gets or sets the feature collection pointer.
        /// </summary>
        /// <value>
        /// The feature collection pointer.
        /// </value>
        IFeatureCollection FeatureCollectionPointer { get; }

        /// <summary>
        /// Gets the active assembly identifier.
        /// </summary>
        /// <value>
        /// The active assembly identifier.
        /// </value>
        long ActiveAssemblyId { get; }

        /// <summary>
        /// Add a new feature to the job.
        /// </summary>
        /// <remarks>
        /// The new job is created with default engagement parameters, and it is not saved to the database.
        /// This operation notifies all parties that may be interested.
        /// Only a single job can be in "Edit Mode" at a given time.
        /// The routine matching the given job with <see cref="INavigationPointer.TopNavigationPointer"/> and
        /// updating that job requires the uploading of the job. Other jobs can only be updated locally.
        /// This call should be followed by <see cref="INavigationPointer.SetPointerToSelf"/> for proper handling of events.
        /// This call assumes "current" disposition.
        /// </remarks>
        /// <param name="jobFeatureInfo"></param>
        /// <returns>The new fully populated feature.</returns>
        IFeature AddFeature(IJobFeatureInfoExt jobFeatureInfo);

        /// <summary>
        /// Initiates the feature "Editing" in "Edit Mode".
        /// </summary>
        /// <remarks>
        /// This operation notifies the interested parties that "Edit Mode" of the feature has been initiated.
        /// Only a single job can be in "Edit Mode" at a given time.
        /// The routine matching the given job with <see cref="INavigationPointer.TopNavigationPointer"/> and
        /// updating that job requires the uploading of the job. Other jobs can only be updated locally.
        /// The call should be followed by <see cref="INavigationPointer.SetPointerToSelf"/> for proper handling of events.
        /// </remarks>
        /// <param name="reloadAssemblies">if set to <c>true</c>, it reloads assemblies.</param>
        void StartEditingFeatures(bool reloadAssemblies);

        /// <summary>
        /// Delete a feature from the job.
        /// </summary>
        /// <param name="victimFeature">The feature to be deleted.</param>
        /// <param name="isDeleteToolAssemblies"></param>
        /// <returns>
        /// False if feature does not exist, otherwise True.
        /// </returns>
        /// <remarks>
        /// This operation removes the victim feature from the feature list, thus it should be called
        /// when the feature is in "Save" mode.
        /// </remarks>
        bool DeleteFeature(IFeature victimFeature, bool isDeleteToolAssemblies);

        /// <summary>
        /// Delete a list of features from the job.
        /// </summary>
        /// <param name="featuresToDelete">The features to be deleted.</param>
        /// <param name="isDeleteToolAssemblies"></param>
        /// <returns>A list of features that failed to delete along with the reason.</returns>
        /// <remarks>
        /// This operation removes the victim feature from the feature list, thus it should be called
        /// when the feature is in "Save" mode.
        /// </remarks>
        List<IDeleteOperationResult> DeleteJobFeatures(List<IFeature> featuresToDelete, bool isDeleteToolAssemblies);

        /// <summary>
        /// Update job features order.
        /// </summary>
        /// <param name="jobFeatureIdsInOrder">Job features in the new order.</param>
        /// <returns>
        /// True if the reordering is successful.
        /// </returns>
        bool ReorderJobFeatures(IList<long> jobFeatureIdsInOrder);

        /// <summary>
        /// Update a feature.
        /// </summary>
        /// <param name="jobFeatureInfo"></param>
        bool UpdateJobFeature(IJobFeatureInfoExt jobFeatureInfo);

        /// <summary>
        /// Reloads all features with its assemblies.
        /// </summary>
        void ReloadFeatures();
        #endregion Features


        #region NcMachine

        /// <summary>
        /// Gets the current NC machine.
        /// </summary>
        /// <returns></returns>
        INcMachine GetCurrentNcMachine();

        /// <summary>
        /// Sets the current NC machine.
        /// </summary>
        /// <param name="machine">The machine.</param>
        void SetCurrentNcMachine(INcMachine machine);

        /// <summary>
        /// Unsets the current NC machine.
        /// </summary>
        void UnsetCurrentNcMachine();

        #endregion

        #region Create Tool-Tree

        /// <summary>
        /// Creates the tool assemblies with each item.
        /// </summary>
        /// <param name="parentNodeIdToObjectIdPerBrand">Dictionary that contains available parent node ids per brand.
        /// Dictionary<Brand, <Dictionary of parentNodeIdToObjectId>>
        /// </param>
        /// <returns>An asynchronous invocation call back id.</returns>
        List<long> CreateToolAssembliesWithEachItem(Dictionary<Enum.Brand, Dictionary<long, List<long>>> parentNodeIdToObjectIdPerBrand);

        #endregion

        #region Copy Job Feature

        /// <summary>
        /// Copies the job feature.
        /// </summary>
        /// <param name="featureInfo">The feature information.</param>
        /// <returns></returns>
        IFeature CopyJobFeature(IJobFeatureInfoExt featureInfo);

        #endregion

        #region Copy Job Features

        /// <summary>
        /// Copies the job features.
        /// </summary>
        /// <param name="featureInfos">The feature information.</param>
        /// <returns></returns>
        List<long> CopyJobFeatures(List<IJobFeatureInfoExt> featureInfos);

        #endregion

        #region Machine Linking

        /// <summary>
        /// Links machine info to assemblies.
        /// </summary>
        /// <param name="assemblyIds">The assembly ids.</param>
        /// <param name="jobId">The job id.</param>
        /// <param name="machineId">The machine id.</param>
        /// <param name="machineComponentId">The machine component id.</param>
        /// <param name="featureId">The feature id.</param>
        void LinkMachineInfoToAssemblies(IList<long> assemblyIds, long jobId, long machineId, long machineComponentId, int featureId, decimal efficiency);

        /// <summary>
        /// Unlink machine info from assemblies.
        /// </summary>
        /// <param name="assemblyIds"></param>
        void UnlinkAssembliesFromMachine(IList<long> assemblyIds);

        #endregion

        #region Assemblies

        /// <summary>
        /// Requires the assemblies refresh.
        /// </summary>
        void RequireAssembliesRefresh();
        #endregion Assemblies

        /// <summary>
        /// Creates the tool assembly with items.
        /// </summary>
        /// <param name="toolItems"></param>
        /// <param name="markAssemblyAsTemp"></param>
        /// <param name="filterList"></param>
        /// <returns></returns>
        IToolAssembly CreateToolAssemblyWithItems(IList<IToolItemInfoExtended> toolItems, bool markAssemblyAsTemp, IGroupedFilters filterList);


        /// <summary>
        /// Starts the add new machine.
        /// </summary>
        void StartAddNewMachine();

        /// <summary>
        /// Returns the assembly corresponding to the Assembly Id given.
        /// </summary>
        /// <param name="toolAssemblyId">tool assembly id</param>
        /// <returns>ToolAssembly object if an assembly with a matching Id exists, otherwise null.</returns>
        IToolAssembly GetToolAssemblyById(long toolAssemblyId);
    }
}
