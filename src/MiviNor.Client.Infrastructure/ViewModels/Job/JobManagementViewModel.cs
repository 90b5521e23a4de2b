/*
 * Shows the user's jobs and folders, built by JobFolderManager from the user's job list and folder
 * infos, and runs the job commands through the activity's JobActions or the user object. LoadJobs
 * is the one place the list is rebuilt: Enter calls it, and refresh, rename, copy and delete each
 * end with it, so every one of them clears the selection. _folderManager exists only after the
 * first LoadJobs, so CreateNewFolder adds nothing before Enter. New folders are added to the
 * manager's collection directly instead of reloading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Dialogs;
using MiviNor.Data;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
    /// <summary>
    /// The user's job list with the commands that act on the selected job.
    /// </summary>
    public class JobManagementViewModel : ActivityViewModel, ISupportsDataUpdate
    {
        private ObservableCollection<ItemBaseViewModel> _jobs;
        private ItemBaseViewModel _selectedItem;
        private JobItemViewModel _selectedJob;
        private DateTime _lastRefreshedDateTime;
        /// <summary>
        /// Replaced on every LoadJobs; null until the first one.
        /// </summary>
        private JobFolderManager _folderManager;

        public JobManagementViewModel(IApplicationContext context) : base(context)
        {
            // Created once and only cleared afterwards, so a view bound to it keeps the same
            // collection.
            SelectedItems = new ObservableCollection<ItemBaseViewModel>();
            OpenCommand = new SimpleCommand(o => Activity.JobActions.OnOpenJob(SelectedJob.Job), o => SelectedJob != null);
            // Close is offered only when the selected job is the one currently open.
            CloseCommand = new SimpleCommand(o => Activity.JobActions.CloseCurrentJob(), o => SelectedJob != null && SelectedJob.IsCurrent);
            CopyJobCommand = new SimpleCommand(o => CopySelectedJob(), o => SelectedJob != null);
            SendCopyToCommand = new SimpleCommand(o => Activity.JobActions.SendJob(SelectedJob.Job), o => SelectedJob != null);
            // Enabled when either the multi-selection or the single SelectedJob holds a job.
            DeleteCommand = new SimpleCommand(o => DeleteSelectedJobs(), o => SelectedJobs.Any());
            RefreshJobsCommand = new SimpleCommand(o => RefreshJobs());
            NewJobCommand = new SimpleCommand(o => CreateNewJob());
            RenameJobCommand = new SimpleCommand(o => RenameSelectedJob(), o => SelectedJob != null);
            NewFolderCommand = new SimpleCommand(o => CreateNewFolder());
        }

        private IActivity Activity => Get<IActivity>();

        /// <summary>
        /// Folders in SelectedItems are dropped by OfType, and Union removes duplicates: with a
        /// folder and job A selected and SelectedJob set to B, this gives A and B, and if
        /// SelectedJob is A, only A.
        /// </summary>
        private IEnumerable<JobItemViewModel> SelectedJobs =>
            SelectedItems.OfType<JobItemViewModel>().Union(SelectedJob != null ? new[] { SelectedJob } : new JobItemViewModel[0]);

        public ObservableCollection<ItemBaseViewModel> Jobs
        {
            get { return _jobs; }
            // IsItemsSourceEmpty is computed from Jobs, so it is announced again whenever the
            // collection is replaced.
            private set
            {
                SetProperty(ref _jobs, value);
                RaisePropertyChanged(nameof(IsItemsSourceEmpty));
            }
        }

        public bool IsItemsSourceEmpty => Jobs == null || Jobs.Count == 0;

        public ObservableCollection<ItemBaseViewModel> SelectedItems { get; }

        public ItemBaseViewModel SelectedItem
        {
            get { return _selectedItem; }
            set { SetProperty(ref _selectedItem, value); }
        }

        public JobItemViewModel SelectedJob
        {
            get { return _selectedJob; }
            set { SetProperty(ref _selectedJob, value); }
        }

        public DateTime LastRefreshedDateTime
        {
            get { return _lastRefreshedDateTime; }
            private set { SetProperty(ref _lastRefreshedDateTime, value); }
        }

        public ICommand OpenCommand { get; }
        public ICommand CloseCommand { get; }
        public ICommand CopyJobCommand { get; }
        public ICommand SendCopyToCommand { get; }
        public ICommand DeleteCommand { get; }
        public ICommand RefreshJobsCommand { get; }
        public ICommand NewJobCommand { get; }
        public ICommand RenameJobCommand { get; }
        public ICommand NewFolderCommand { get; }

        public bool SupportsOwnBusyIndicator => false;

        public override void Enter(object obj)
        {
            LoadJobs();
        }

        /// <summary>
        /// Always reports success with no message; the cancellation source is not read.
        /// </summary>
        public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
        {
            messageViewModel = null;
            RefreshJobs();
            return true;
        }

        private void RefreshJobs()
        {
            // The wait message is set before the user's job list is reloaded, and LoadJobs then
            // rebuilds the view from that list.
            WaitMessage = Resource.LoadingJobs;
            GetUser().RefreshJobs();
            LoadJobs();
        }

        private void LoadJobs()
        {
            var user = GetUser();
            // The job list is copied with ToList, and missing folder infos become an empty list,
            // so the jobs are shown at the top level.
            _folderManager = new JobFolderManager(this, user.Jobs.ToList(),
                user.JobsInformation?.FolderInfos ?? new List<IFolderInfo>());
            Jobs = _folderManager.GetJobsCollection();
            // The old item view models are gone from the new collection, so every selection is
            // reset.
            SelectedItems.Clear();
            SelectedItem = null;
            SelectedJob = null;
            LastRefreshedDateTime = DateTime.Now;
        }

        /// <summary>
        /// The new job is created in the selected folder, or at the top level, and opened.
        /// </summary>
        private void CreateNewJob()
        {
            // Folder id 0 is used when the selected item is a job or nothing, which puts the job
            // at the top level.
            var job = GetUser().AddJob(new JobInfo((SelectedItem as FolderViewModel)?.FolderInfo.FolderId ?? 0));
            Activity.JobActions.OnOpenJob(job);
        }

        /// <summary>
        /// Only the title changes; the rest of the job information is sent as it is.
        /// </summary>
        private void RenameSelectedJob()
        {
            var job = SelectedJob.Job;
            var info = job.Info;
            var dialog = new RenameViewModel(Resource.Rename, Resource.Name, info.Title);
            // A cancelled dialog leaves the job and the list unchanged.
            if (!dialog.ShowModal(this))
                return;
            // The name is trimmed before it is sent.
            GetUser().UpdateJob(job, new JobInfo(dialog.NewName.Trim(), info.Number, info.Description, info.Owner, info.Machine,
                info.Material, info.Id, info.ImageId, info.DateCreated, info.DateModified, info.CreatedBy, info.ModifiedBy,
                info.IsActive, info.Brands, info.CompatibilityVersion, info.IsShared, info.LockInfo,
                info.IsOwnedByCurrentUser, info.ParentFolderId, info.SendJobMessages));
            LoadJobs();
        }

        /// <summary>
        /// The folder is created inside the selected folder, or at the top level, and shown first
        /// among its siblings.
        /// </summary>
        private void CreateNewFolder()
        {
            var parent = SelectedItem as FolderViewModel;
            // The siblings only feed the suggested name: the top-level folders when no folder is
            // selected, else the selected folder's child folders.
            var siblings = parent == null ? _folderManager?.FolderViewModels
                : parent.GetChildrenCollection().OfType<FolderViewModel>().ToList();
            var dialog = new NewFolderViewModel(this, FolderLocationType.JobManagement, parent?.FolderInfo.FolderId ?? 0,
                FolderManager.GetNextSuggestedFolderName(siblings));
            // Nothing is added when the dialog is cancelled or no list has been loaded yet; the
            // new folder is added on the dispatcher and the list is not reloaded, so the selection
            // stays.
            if (dialog.ShowModal() && _folderManager != null)
                GetDispatcherContext().Invoke(() => _folderManager.AddNewFolderViewModel(dialog.NewFolderInfo, parent));
        }

        private void CopySelectedJob()
        {
            WaitMessage = Resource.CopyingJob;
            Activity.JobActions.CopyJob(SelectedJob.Job);
            LoadJobs();
        }

        /// <summary>
        /// A job that fails to delete stays in the list, and the failures are shown together.
        /// </summary>
        private void DeleteSelectedJobs()
        {
            // ToList fixes the selection before the delete, since SelectedJobs is evaluated lazily
            // from the selection.
            var jobsToDelete = SelectedJobs.Select(jobItem => jobItem.Job.Info).ToList();
            // A null result list is treated as no results, so nothing is reported.
            var results = GetUser().DeleteMultipleJobs(jobsToDelete) ?? new List<ICollaborationServiceResult>();
            // Null results are skipped, and only the first result that is not Success is passed to
            // ShowWorkgroupResultError.
            var failure = results.FirstOrDefault(result => result != null
                && result.CollaborationOperationResult != CollaborationOperationResult.Success);
            if (failure != null)
                Activity.JobActions.ShowWorkgroupResultError(failure);
            // The list is reloaded whether or not a delete failed.
            LoadJobs();
        }
    }
}
