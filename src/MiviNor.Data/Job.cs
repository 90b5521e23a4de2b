/*
 * Represents one job and keeps client-side caches of its assemblies, features and associated NC
 * machine, while every persistent change goes through the tool-assembly manager, the feature
 * manager or the owner's data providers. One assembly list backs JobAssemblies and the filtered
 * ToolAssemblies and WorkholdingAssemblies views. That list is loaded lazily and reloaded when it
 * is null or flagged by RequireAssembliesRefresh. After a manager call reports success, the job
 * either patches that list in place (remove by id, then add or insert) or reloads it or the
 * feature list in full. Editing entry points record the active assembly id and then hand the job
 * to the owner's job collection. Changing the current tool assembly raises property-change events
 * and may release a department lock in the background.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.NcMachine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace MiviNor.Data
{
    /// <summary>
    /// <para>Job Data Item.</para>
    /// </summary>
    public class Job : NavigationPointer, IJob
    {
        #region Private Fields

        /// <summary>
        /// Both pointer collections are created empty on first read of their properties; nothing in
        /// this class fills them or links them to _features or _assemblies.
        /// </summary>
        private IFeatureCollection _featureCollectionPointer;
        private IAssemblyCollection _assemblyCollectionPointer;
        /// <summary>
        /// Shared cache of every assembly of the job, of any library type; null until the first
        /// read through one of the three assembly getters, and reset to null by
        /// StartEditingFeatures(true).
        /// </summary>
        private IAssemblyCollection _assemblies;

        private readonly IToolAssemblyManager _toolAssemblyManager;
        private readonly IFeatureManager _featureManager;

        /// <summary>
        /// Volatile, so a read of the current assembly on one thread sees the latest write from
        /// another; ReloadAssembly writes it directly to swap in a refreshed instance of the same
        /// assembly.
        /// </summary>
        private volatile IToolAssembly _currentToolAssembly;
        private IFeatureCollection _features;
        private IFeature _currentFeature;
        /// <summary>
        /// Cached after the first successful lookup in GetCurrentNcMachine; SetCurrentNcMachine and
        /// UnsetCurrentNcMachine overwrite it only after updating the stored association.
        /// </summary>
        private INcMachine _currentNcMachine;

        /// <summary>
        /// Since tools are added to assembly tree in major chunks there is no need to ask the
        /// department to unlock every newly created tool (which will be added to temp assembly).
        /// This information is kept here so that moment when temp assembly is attached to real assembly
        /// the tree knows that newly created tool must not be unlocked.
        /// </summary>
        private long _activeAssemblyId;

        /// <summary>
        /// Set by RequireAssembliesRefresh and cleared only by the three assembly getters after
        /// they reload, so a reload done by any other method leaves a pending refresh in place.
        /// </summary>
        private bool _assembliesNeedRefresh = false;

        #endregion

        #region Implementation of IJob

        /// <summary>
        /// Job Info  (DataContract).
        /// </summary>
        public IJobInfoExtended Info { get; set; }

        /// <summary>
        /// Does not cause job to expand. Use this to perform calculations
        /// </summary>
        public virtual IAssemblyCollection JobAssemblies
        {
            get
            {
                // Loads on the first read or after a refresh was requested; the flag is cleared
                // only after UpdateToolAssemblies returns, so a load that throws leaves the
                // request pending.
                if (_assemblies == null || _assembliesNeedRefresh)
                {
                    UpdateToolAssemblies();
                    _assembliesNeedRefresh = false;
                }
                return _assemblies;
            }
            private set
            {
                _assemblies = value;
            }
        }

        /// <summary>
        /// The difference between collection and creation of the new collection each time is
        /// that list of tool assemblies not expected to change for of foreach.
        /// Cached value is enough and calculations are done less times
        /// </summary>
        public virtual IToolAssemblyCollection ToolAssemblies
        {
            get
            {
                // This shares the cache and flag with JobAssemblies. The load is the same as
                // JobAssemblies uses, so the cache holds every kind whichever getter runs first.
                if (_assemblies == null || _assembliesNeedRefresh)
                {
                    UpdateToolAssemblies();
                    _assembliesNeedRefresh = false;
                }
                // Every read builds a new filtered wrapper over the shared cache, so a caller can
                // enumerate it while the cache is replaced without the loop being disturbed. The
                // filter keeps only tool assemblies from the shared cache.
                return new ToolAssemblyCollection(_assemblies.Where(ta => ta.Info.TargetLibraryType == ToolLibraryType.ToolLibrary));
            }
        }

        /// <summary>
        /// The difference between collection and creation of the new collection each time is
        /// that list of tool assemblies not expected to change for of foreach.
        /// Cached value is enough and calculations are done less times
        /// </summary>
        public virtual IWorkholdingAssemblyCollection WorkholdingAssemblies
        {
            get
            {
                if (_assemblies == null || _assembliesNeedRefresh)
                {
                    UpdateToolAssemblies();
                    _assembliesNeedRefresh = false;
                }
                // Same shared cache as ToolAssemblies, filtered to workholding assemblies;
                // assemblies of any other library type appear only in JobAssemblies.
                return new WorkholdingAssemblyCollection(_assemblies.Where(ta => ta.Info.TargetLibraryType == ToolLibraryType.WorkholdingLibrary));
            }
        }

        public IToolAssembly CurrentToolAssembly
        {
            get
            {
                return _currentToolAssembly;
            }
            set
            {
                // Reference comparison; assigning the same instance raises no event and leaves any
                // lock alone.
                if (_currentToolAssembly == value) return;

                var oldValue = _currentToolAssembly;

                //Return lock back to department if it is locked
                if ((this is MyToolJob) && oldValue != null && oldValue.Info.IsShared == true)
                {
                    // Fire-and-forget: the unlock runs on a thread-pool task that the setter does
                    // not wait for, so the new value and the event are published before the old
                    // shared tool is unlocked, and any exception stays inside the task. The lambda
                    // captures the local oldValue, so it unlocks the previous tool even if the
                    // field changes again meanwhile.
                    Task.Factory.StartNew(() => Info.Owner.DataProvider.WorkgroupDataProvider.UnLockTool(oldValue.Info.Id));
                }

                _currentToolAssembly = value;

                // Passes the old and new values with the shared name constant, the same name
                // ReloadAssembly raises when it swaps instances.
                RaisePropertyChanged(CurrentToolAssemblyName, oldValue, value);
            }
        }

        public IFeature CurrentFeature
        {
            get
            {
                return _currentFeature;
            }
            set
            {
                if (_currentFeature == value) return;
                _currentFeature = value;
                // Unlike CurrentToolAssembly, this raises only the property name, with no old or
                // new value, and never touches locks.
                RaisePropertyChanged("CurrentFeature");
            }
        }

        /// <summary>
        /// Is this job a current one from the this user point of view.
        /// </summary>
        public bool IsCurrent
        {
            // Reference equality: true only when the owner's current job is this very instance,
            // not merely a job with the same id.
            get { return Info.Owner.CurrentJob == this; }
        }

        /// <summary>
        /// Should this object update navigation history of the user.
        /// This property is used by IHistory to check compliance with
        /// IHistoryPage.
        /// </summary>
        public bool UpdateHistoryNavigation { get; set; }

        public bool IsIndustrySolutionTemplateJob { get; set; }

        public IFeatureCollection Features
        {
            get
            {
                // Loaded once on first read; later changes appear only through explicit
                // UpdateFeatures calls, as features have no refresh flag.
                if (_features == null)
                {
                    UpdateFeatures();
                }
                return _features;
            }
            private set
            {
                _features = value;
            }
        }

        public IFeatureCollection FeatureCollectionPointer
        {
            get
            {
                if (_featureCollectionPointer == null)
                {
                    _featureCollectionPointer = new FeatureCollection();
                }
                return _featureCollectionPointer;
            }
        }

        public IAssemblyCollection AssemblyCollectionPointer
        {
            get
            {
                if (_assemblyCollectionPointer == null)
                {
                    _assemblyCollectionPointer = new AssemblyCollection();
                }
                return _assemblyCollectionPointer;
            }
        }

        /// <summary>
        /// Id of the assembly that was active when assembly editing started.
        /// </summary>
        public long ActiveAssemblyId
        {
            // Set by the StartEditing* methods before the owner's job collection is told to start
            // editing, so the value is in place when that flow runs.
            get { return _activeAssemblyId; }
        }

        /// <summary>
        /// Assigns  Job parameters
        /// </summary>
        /// <param name="jobInfoExtended">The job info extended.</param>
        /// <param name="toolAssemblyManager">The tool assembly manager.</param>
        /// <param name="featureManager">The feature manager.</param>
        public Job(IJobInfoExtended jobInfoExtended, IToolAssemblyManager toolAssemblyManager, IFeatureManager featureManager)
        {
            Info = jobInfoExtended;
            _toolAssemblyManager = toolAssemblyManager;
            _featureManager = featureManager;
            UpdateHistoryNavigation = true;
            // Created after Info and both managers are assigned; UpdateHistoryNavigation starts as
            // true for every new job.
            CurrentNavigationHistory = new NavigationHistory(this);
        }

        private void UpdateFeatures()
        {
            // Replaces the whole feature list with the manager's features sorted by Info.Sequence,
            // e.g. sequences 3, 1, 2 come back as 1, 2, 3. The setter swaps the reference, so
            // callers holding the old list keep the old items.
            Features = new FeatureCollection(_featureManager.GetJobsFeatures(this).OrderBy(f => f.Info.Sequence));
        }

        public IToolAssembly AddToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended, bool markAssemblyAsTemp)
        {
            // Builds a new info from the caller's one, passing null and this job, so the manager
            // receives info constructed with this job rather than the caller's object.
            IToolAssemblyInfoExtended newInfo = new ToolAssemblyInfoExtended(
                toolAssemblyInfoExtended,
                null,
                this);

            var newToolAssembly = _toolAssemblyManager.AddToolAssemblyToJob(newInfo, markAssemblyAsTemp);

            // Temp assemblies and a null result leave the cache untouched; only a non-temp
            // addition is patched in.
            if (newToolAssembly != null && !markAssemblyAsTemp)
            {
                // Reading JobAssemblies may load the cache first, and that load can already
                // contain the new assembly; removing any entry with the same id before Add keeps
                // the id from appearing twice. The new assembly ends up last in the list.
                var assemblyWithSameId = JobAssemblies.FirstOrDefault(p => p.Info.Id == newToolAssembly.Info.Id);
                if (assemblyWithSameId != null)
                {
                    JobAssemblies.Remove(assemblyWithSameId);
                }

                JobAssemblies.Add(newToolAssembly);
                return newToolAssembly;
            }

            return newToolAssembly;
        }

        public IToolAssembly CreateToolAssemblyWithItems(IList<IToolItemInfoExtended> toolItems, bool markAssemblyAsTemp, IGroupedFilters filterList)
        {
            IToolAssembly result = _toolAssemblyManager.CreateToolAssemblyWithItems(this, toolItems, markAssemblyAsTemp, filterList);

            return result;
        }

        public void StartAddNewMachine()
        {
            Info.Owner.JobCollectionPointer.StartAddNewMachine(this);
        }

        public IToolAssembly AddTempToolAssemblyAsCopy(IToolAssembly toolAssembly, IToolItem toolItemToExclude)
        {
#pragma warning disable 618
            IToolAssemblyInfoExtended newInfo = new ToolAssemblyInfoExtended("temp");
#pragma warning restore 618

            newInfo = new ToolAssemblyInfoExtended(newInfo, null, this);

            // The copy is returned without being added to or looked up in the cache.
            return _toolAssemblyManager.AddTempToolAssemblyAsCopyToJob(toolAssembly, toolItemToExclude, newInfo);
        }

        /// <summary>
        /// Deletes tool assembly
        /// </summary>
        /// <param name="toolAssemblyInfoExtended">Client implementation of tool assembly info</param>
        public void DeleteToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended)
        {
            bool executed = _toolAssemblyManager.DeleteToolAssembly(toolAssemblyInfoExtended);

            // The cache is patched only if already loaded; using _assemblies directly instead of
            // JobAssemblies avoids a full load just to remove one item.
            if (executed && _assemblies != null)
            {
                var assemblyAfterDeletion = _assemblies.FirstOrDefault(p => p.Info.Id == toolAssemblyInfoExtended.Id);
                if (assemblyAfterDeletion != null)
                {
                    _assemblies.Remove(assemblyAfterDeletion);
                }
            }
        }

        /// <summary>
        /// Deletes tool assemblies
        /// </summary>
        /// <param name="toolAssemblyInfoExtended">Client implementation of tool assembly info</param>
        public List<IDeleteOperationResult> DeleteToolAssemblies(List<IToolAssemblyInfoExtended> toolAssemblyInfoExtended)
        {
            List<IDeleteOperationResult> executed = _toolAssemblyManager.DeleteToolAssemblies(toolAssemblyInfoExtended);

            // The manager's list is returned unchanged, even when null; only entries reporting
            // Success remove their id from the cache, so failed deletions stay visible.
            if (executed != null && _assemblies != null)
            {
                foreach (IDeleteOperationResult deleteOperationResult in executed)
                {
                    if (deleteOperationResult.OperationResultEnum == DeleteOperationResultEnum.Success)
                    {
                        var assemblyAfterDeletion = _assemblies.FirstOrDefault(p => p.Info.Id == deleteOperationResult.Id);
                        if (assemblyAfterDeletion != null)
                        {
                            _assemblies.Remove(assemblyAfterDeletion);
                        }
                    }
                }
            }
            return executed;
        }

        /// <summary>
        /// Purge the tool assembly.
        /// </summary>
        /// <param name="toolAssemblyInfoExtended">The tool assembly info extended.</param>
        public void PurgeToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended)
        {
            bool executed = _toolAssemblyManager.PurgeToolAssemblyFromJob(toolAssemblyInfoExtended);

            if (executed && _assemblies != null)
            {
                // Unlike DeleteToolAssembly, the lookup goes through JobAssemblies, so a pending
                // refresh reloads the cache before removal; SingleOrDefault throws if the cache
                // holds the id more than once.
                var assemblyAfterPurge =
                    JobAssemblies.SingleOrDefault(p => p.Info.Id == toolAssemblyInfoExtended.Id);
                if (assemblyAfterPurge != null)
                {
                    JobAssemblies.Remove(assemblyAfterPurge);
                }
            }
        }

        public void RecoverToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended)
        {
            bool executed = _toolAssemblyManager.RecoverToolAssemblyForJob(toolAssemblyInfoExtended);

            if (executed)
            {
                // A successful recovery refetches just that assembly instead of reloading the
                // list; ReloadAssembly decides where it is placed.
                ReloadAssembly(toolAssemblyInfoExtended.Id);
            }
        }

        public bool ReportAssemblyProblem(IToolAssembly toolAssembly, ReportProblemEnum reportProblemEnum, string problemDesc, List<string> additionalInfo)
        {
            return _toolAssemblyManager.ReportAssemblyProblem(toolAssembly, reportProblemEnum, problemDesc, additionalInfo);
        }

        public void RecoverToolAssemblies(List<long> toolAssembliesIds)
        {
            // Null or empty lists skip the manager call. Unlike RecoverToolAssembly, nothing in
            // the cache is refetched afterwards.
            if (toolAssembliesIds != null && toolAssembliesIds.Any())
            {
                _toolAssemblyManager.RecoverToolAssembliesForJob(toolAssembliesIds);
            }
        }

        public void UpdateToolAssembly(IToolAssembly toolAssembly, IToolAssemblyInfoExtended newAssemblyInfoExtended, bool refreshAssemblyFromServer = true)
        {
            bool executed = _toolAssemblyManager.UpdateToolAssemblyForJob(toolAssembly, newAssemblyInfoExtended);

            // Both flags are evaluated with a non-short-circuit AND, which gives the same result
            // as &&. Passing false for refreshAssemblyFromServer leaves the cached instance as it
            // was before the update.
            if (executed & refreshAssemblyFromServer)
            {
                ReloadAssembly(toolAssembly.Info.Id);
            }
        }

        public bool ExpandCollapseAllToolAssemblies(long jobId, bool isCollapsed)
        {
            return _toolAssemblyManager.ExpandCollapseAllToolAssemblies(jobId, isCollapsed);
        }

        public bool IsToolAssemblyPurged(IToolAssembly toolAssembly)
        {
            // A null assembly counts as purged. Otherwise it is purged when no cached assembly
            // shares its id; reading JobAssemblies may load or refresh the cache first.
            if (toolAssembly == null) return true;

            return JobAssemblies.All(ta => ta.Info.Id != toolAssembly.Info.Id);
        }

        public IToolAssembly CopyToolAssembly(IToolAssembly assembly)
        {
            long newToolAssemblyId = _toolAssemblyManager.CopyToolAssembly(assembly, Info.Id);

            // The manager signals failure with an id of zero or less. On success the copy is
            // refetched and put at the front of the cache; if the cache was never loaded,
            // ReloadAssembly does nothing and the JobAssemblies read below loads it whole.
            if (newToolAssemblyId > 0)
            {
                ReloadAssembly(newToolAssemblyId);
            }

            return JobAssemblies.SingleOrDefault(toolAssembly => toolAssembly.Info.Id == newToolAssemblyId);
        }

        public List<long> CopyToolAssemblies(List<IToolAssembly> assemblies)
        {
            // Returns the manager's new ids without touching the cache; the copies appear there
            // only after a reload or a requested refresh.
            return _toolAssemblyManager.CopyToolAssemblies(assemblies, Info.Id);
        }

        private void UpdateToolAssemblies(ToolLibraryType toolLibraryType = default(ToolLibraryType))
        {
            // default(ToolLibraryType) is the enum's zero value, and every call in this class
            // passes it, along with the current tool assembly. The private setter replaces the
            // cache reference but does not clear _assembliesNeedRefresh.
            JobAssemblies = _toolAssemblyManager.GetJobsToolAssemblies(this, toolLibraryType, CurrentToolAssembly);
        }

        /// <summary>
        /// This method changes job image.
        /// </summary>
        /// <param name="imagePath">The image path.</param>
        /// <returns>True - if current job image was changed
        /// False - if operation fail</returns>
        public bool ChangeImage(string imagePath)
        {
            // The owner returns an int; zero means failure and leaves Info unchanged. Any other
            // value is combined with the old Info into a new JobInfo that replaces the property.
            int tranRes = Info.Owner.ChangeJobImage(this, imagePath);
            if (tranRes == 0)
                return false;

            Info = new JobInfo(Info, tranRes);
            return true;
        }

        #endregion

        #region Implementation of INavigationPointer

        public override bool IsRootPage
        {
            // Every job is a root page for navigation, whatever its state.
            get { return true; }
        }

        /// <summary>
        /// Display Job Title
        /// </summary>
        public override string ToString()
        {
            // Display text is the job title alone.
            return Info.Title;
        }

        #endregion

        #region Implementation of INotifyPropertyChanged

        /// <summary>
        /// Public, static and not readonly; the CurrentToolAssembly setter and ReloadAssembly both
        /// raise this name, so reassigning it changes the name both events carry.
        /// </summary>
        public static string CurrentToolAssemblyName = "CurrentToolAssembly";

        #endregion

        #region Editing

        public void StartEditing()
        {
            Info.Owner.JobCollectionPointer.StartEditingJob(this);
        }

        public void StartEditingAssemblies(long activeAssemblyId)
        {
            // The id is stored before the owner starts editing, so ActiveAssemblyId already holds
            // it when that flow runs.
            _activeAssemblyId = activeAssemblyId;
            Info.Owner.JobCollectionPointer.StartEditingJobAssemblies(this);
        }

        public void StartEditingAssemblies(ToolLibraryType toolLibraryType, long activeAssemblyId)
        {
            // ToolLibrary and WorkholdingLibrary get their own editing modes; any other value,
            // including the default, falls back to editing all assemblies. Each branch records
            // activeAssemblyId.
            switch (toolLibraryType)
            {
                case ToolLibraryType.ToolLibrary:
                    StartEditingToolAssemblies(activeAssemblyId);
                    break;
                case ToolLibraryType.WorkholdingLibrary:
                    StartEditingWorkholdingAssemblies(activeAssemblyId);
                    break;
                default:
                    StartEditingAssemblies(activeAssemblyId);
                    break;
            }
        }

        public void StartEditingToolAssemblies(long activeAssemblyId)
        {
            _activeAssemblyId = activeAssemblyId;
            Info.Owner.JobCollectionPointer.StartEditingJobToolAssemblies(this);
        }

        public void StartEditingWorkholdingAssemblies(long activeAssemblyId)
        {
            _activeAssemblyId = activeAssemblyId;
            Info.Owner.JobCollectionPointer.StartEditingJobWorkholdingAssemblies(this);
        }

        public void StartEditingFeatures(bool reloadAssemblies)
        {
            if (reloadAssemblies)
            {
                // Dropping the cache forces the next assembly getter to reload, so feature editing
                // starts from freshly loaded assemblies. Features themselves are not reloaded
                // here.
                _assemblies = null;
            }
            Info.Owner.JobCollectionPointer.StartEditingJobFeatures(this);
        }

        public bool ReorderToolAssemblies(IList<long> assemblyIds, ToolLibraryType toolLibraryType)
        {
            // Builds the full order: the given ids first, then every other cached id in its
            // current order. Example: assemblyIds [5, 2] with cached ids [1, 2, 3, 5] give [5, 2,
            // 1, 3]. Union also drops repeats within assemblyIds.
            IList<long> jobAssemblyIDs = assemblyIds.Union(JobAssemblies.Select(ja => ja.Info.Id).Where(id => !assemblyIds.Contains(id))).ToList();
            bool result = _toolAssemblyManager.ReorderJobsToolAssemblies(jobAssemblyIDs);
            // The cache is reloaded whether or not the reorder succeeded, so it reflects whatever
            // order the manager now reports.
            UpdateToolAssemblies();
            return result;
        }
        public IToolAssembly AddTempToolAssembly()
        {
            // The temp assembly is only returned; the cache is not updated.
            return _toolAssemblyManager.AddTempToolAssemblyToJob(this);
        }

        #endregion

        #region Feature specific

        public IFeature AddFeature(IJobFeatureInfoExt jobFeatureInfo)
        {
            // Reloads the whole feature list and picks the new feature by its job-feature id; a
            // missing id returns null, and two matches would make SingleOrDefault throw.
            long newJobFeatureId = _featureManager.AddFeatureToJob(jobFeatureInfo, this);
            UpdateFeatures();
            return Features.SingleOrDefault(feature => feature.Info.JobFeatureId == newJobFeatureId);
        }

        public bool DeleteFeature(IFeature victimFeature, bool isDeleteToolAssemblies)
        {
            var result = _featureManager.DeleteJobFeature(victimFeature, isDeleteToolAssemblies);

            if (!result)
            {
                return false;
            }

            // Assemblies are reloaded only when they were deleted with the feature; features are
            // reloaded on every success, and nothing is reloaded on failure.
            if (isDeleteToolAssemblies)
            {
                UpdateToolAssemblies();
            }

            UpdateFeatures();
            return true;
        }

        public List<IDeleteOperationResult> DeleteJobFeatures(List<IFeature> featuresToDelete, bool isDeleteToolAssemblies)
        {
            // Unlike DeleteFeature, features are not reloaded here, and assemblies are reloaded
            // whatever the individual results say.
            var result = _featureManager.DeleteJobFeatures(featuresToDelete, isDeleteToolAssemblies);
            if (isDeleteToolAssemblies)
            {
                UpdateToolAssemblies();
            }
            return result;
        }

        public bool ReorderJobFeatures(IList<long> jobFeatureIdsInOrder)
        {
            var result = _featureManager.ReorderJobFeatures(jobFeatureIdsInOrder);
            // On failure the cached feature list keeps its old order; it is reloaded only after
            // success.
            if (!result)
            {
                return false;
            }
            UpdateFeatures();
            return true;
        }

        public bool UpdateJobFeature(IJobFeatureInfoExt jobFeatureInfo)
        {
            bool executed = _featureManager.UpdateJobFeature(jobFeatureInfo);

            // Features are reloaded only after a successful update, so on failure the cached
            // feature keeps its previous info.
            if (!executed)
            {
                return false;
            }

            UpdateFeatures();

            return true;
        }

        public void ReloadFeatures()
        {
            UpdateFeatures();
        }

        public IFeature CopyJobFeature(IJobFeatureInfoExt featureInfo)
        {
            // An id of zero or less means the copy failed and nothing is reloaded; the lookup
            // below then normally returns null.
            long newFeatureId = _featureManager.CopyJobFeature(featureInfo.JobFeatureId, Info.Id);

            if (newFeatureId > 0)
            {
                // A successful copy reloads assemblies as well as features, not just the feature
                // list.
                UpdateToolAssemblies();

                UpdateFeatures();
            }

            return Features.SingleOrDefault(feature => feature.Info.JobFeatureId == newFeatureId);
        }

        public List<long> CopyJobFeatures(List<IJobFeatureInfoExt> featureInfos)
        {
            List<long> newFeatureIds = _featureManager.CopyJobFeatures(featureInfos.Select(x => x.JobFeatureId).ToList(), Info.Id);

            // Only the first id is checked: [12, 13] triggers an assembly reload, while an empty
            // list or a first id of zero or less does not. Features are not reloaded here.
            if (newFeatureIds.Any() && newFeatureIds[0] > 0)
            {
                UpdateToolAssemblies();
            }

            return newFeatureIds;
        }

        #endregion

        #region Machine Time

        public void LinkMachineInfoToAssemblies(IList<long> assemblyIds, long jobId, long machineId, long machineComponentId, int featureId, decimal efficiency)
        {
            // Pure delegation; the cached assemblies are not refetched after linking.
            _toolAssemblyManager.LinkMachineInfoToAssemblies(assemblyIds, jobId, machineId, machineComponentId, featureId, efficiency);
        }

        public void UnlinkAssembliesFromMachine(IList<long> assemblyIds)
        {
            _toolAssemblyManager.UnlinkAssembliesFromMachine(assemblyIds);
        }

        public INcMachine GetCurrentNcMachine()
        {
            // A cached machine is returned without asking the provider, and a job id of 0 returns
            // null without any lookup.
            if (_currentNcMachine != null) return _currentNcMachine;
            if (Info.Id == 0) return null;

            long machineId = Info.Owner.DataProvider.MachinesDataProvider.GetNcMachineAssociatedWithJob(this);

            // The provider reports no associated machine with zero or less. Null results are never
            // cached, so each call repeats the lookup until a machine is found.
            if (machineId <= 0) return null;

            var machines = Info.Owner.GetMachines();

            // Matches by id among the owner's machines; if the associated id is not in that list,
            // null is returned and nothing is cached.
            _currentNcMachine = machines.FirstOrDefault(mach => mach.Id == machineId);

            return _currentNcMachine;
        }

        public void SetCurrentNcMachine(INcMachine machine)
        {
            // The association is stored first; if that call throws, the cached machine stays
            // unchanged.
            Info.Owner.DataProvider.MachinesDataProvider.AssociateNcMachineToJob(machine, this);
            _currentNcMachine = machine;
        }

        public void UnsetCurrentNcMachine()
        {
            Info.Owner.DataProvider.MachinesDataProvider.DisassociateNcMachineFromJob(this);
            // Cleared only after the provider call returns; the next GetCurrentNcMachine then asks
            // the provider again.
            _currentNcMachine = null;
        }

        #endregion

        #region Industry solution creation

        public List<long> CreateToolAssembliesWithEachItem(Dictionary<Brand, Dictionary<long, List<long>>> parentNodeIdToObjectIdPerBrand)
        {
            List<long> result = _toolAssemblyManager.CreateToolAssembliesWithEachItem(parentNodeIdToObjectIdPerBrand, this);

            // Marks the cache stale instead of reloading now, so the cost is paid on the next read
            // of an assembly getter.
            RequireAssembliesRefresh();

            return result;
        }

        #endregion


        public void RequireAssembliesRefresh()
        {
            // Only sets the flag; the next read of JobAssemblies, ToolAssemblies or
            // WorkholdingAssemblies reloads the cache and clears it.
            _assembliesNeedRefresh = true;
        }

        public IToolAssembly GetToolAssemblyById(long toolAssemblyId)
        {
            // Fetches a fresh instance from the manager; unlike ReloadAssembly, neither the cache
            // nor the current assembly changes.
            return _toolAssemblyManager.GetToolAssemblyById(this, toolAssemblyId);
        }

        #region  Utils

        private void ReloadAssembly(long assemblyId)
        {
            var loadedToolAssembly = _toolAssemblyManager.GetToolAssemblyById(this, assemblyId);
            // Nothing happens if the assembly could not be fetched or the cache was never loaded.
            if (loadedToolAssembly != null && _assemblies != null)
            {
                var assemblyAfterUpdate = _assemblies.FirstOrDefault(p => p.Info.Id == assemblyId);
                if (assemblyAfterUpdate != null)
                {
                    _assemblies.Remove(assemblyAfterUpdate);
                }
                // The refreshed instance replaces any entry with its id and goes to index 0, so a
                // reload moves the assembly to the front. Example: cached ids [1, 2, 3] become [3,
                // 1, 2] after reloading 3.
                _assemblies.Insert(0, loadedToolAssembly);

                if (CurrentToolAssembly != null && CurrentToolAssembly.Info.Id == loadedToolAssembly.Info.Id)
                {
                    // Swapping in the new instance raises a change event. The setter is bypassed
                    // so the department lock is kept, since the same assembly stays current.
                    var oldValue = _currentToolAssembly;
                    _currentToolAssembly = loadedToolAssembly;
                    RaisePropertyChanged(CurrentToolAssemblyName, oldValue, loadedToolAssembly);
                }
            }
        }

        #endregion
    }
}
