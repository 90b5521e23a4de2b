/*
 * Extends the folder tree with job items, producing one mixed collection of folders and jobs for
 * display. GetJobsCollection rebuilds the folder tree through the base class and stores the result
 * in _jobFolderCollection. Later calls that add folders, remove jobs or list jobs work on that
 * stored collection, so GetJobsCollection must run first. Jobs are placed by parent folder id at
 * the root level or inside the matching folder. Searches walk the nested children collections
 * depth-first.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Interface;

#endregion

namespace MiviNor.Client.Infrastructure.Managers
{
    public class JobFolderManager : FolderManager
    {
        #region Private

        private readonly List<IJob> _jobs;

        /// <summary>
        /// Top-level items from the last GetJobsCollection call; it stays null until that method
        /// runs.
        /// </summary>
        private ObservableCollection<ItemBaseViewModel> _jobFolderCollection;

        #endregion

        #region Constructors and Destructors

        public JobFolderManager(IContext context, List<IJob> jobs, List<IFolderInfo> folderInfos) : base(context,
            folderInfos)
        {
            _jobs = jobs;
        }

        #endregion

        #region Public Methods and Operators

        public ObservableCollection<ItemBaseViewModel> GetJobsCollection()
        {
            _jobFolderCollection = new ObservableCollection<ItemBaseViewModel>();

            this.GetFolderViewModels();

            // Root folders come first, newest modification date at the top.
            FolderViewModels.OrderByDescending(p => p.ModifiedDate).ToList()
                .ForEach(x => _jobFolderCollection.Add(x));

            // A job whose parent id matches no folder in the flat list is skipped and does not
            // appear anywhere.
            foreach (IJob job in _jobs)
            {
                if (job.Info.ParentFolderId == 0)
                {
                    // Job has no parent, it must be a root job.
                    var jobItemViewModel = new JobItemViewModel(job, Context.Get<IImageCacheService>(), Context, null);

                    _jobFolderCollection.Add(jobItemViewModel);
                }
                else
                {
                    var parentFolderViewModel =
                        FlatFolderViewModels.FirstOrDefault(x => x.FolderInfo.FolderId == job.Info.ParentFolderId);

                    if (parentFolderViewModel != null)
                    {
                        // Create job item with its parent folder
                        var jobItemViewModel = new JobItemViewModel(job, Context.Get<IImageCacheService>(), Context, parentFolderViewModel);
                        jobItemViewModel.ParentFolder = parentFolderViewModel;
                        parentFolderViewModel.AddChild(jobItemViewModel);
                    }
                }
            }

            // Sorting on a boolean puts false (folders) before true (jobs). Because LINQ OrderBy
            // is stable, the folders keep their date order and the jobs keep the order of _jobs.
            _jobFolderCollection = new ObservableCollection<ItemBaseViewModel>(_jobFolderCollection
                .OrderBy(x => x.GetType() == typeof (JobItemViewModel)).ToList());

            return _jobFolderCollection;
        }

        /// <summary>
        /// A null parent means a root folder, inserted at the top of the stored collection. A
        /// nested folder goes first among its parent's children and is also added to the flat list,
        /// so later lookups by folder id can find it.
        /// </summary>
        public void AddNewFolderViewModel(IFolderInfo newFolderInfo, FolderViewModel parentFolderViewModel)
        {
            var newFolderViewModel = new FolderViewModel(Context, newFolderInfo);

            if (parentFolderViewModel == null)
            {
                _jobFolderCollection.Insert(0, newFolderViewModel);
            }
            else
            {
                newFolderViewModel.ParentFolder = parentFolderViewModel;
                parentFolderViewModel.InsertChildAt(newFolderViewModel, 0);
                FlatFolderViewModels.Add(newFolderViewModel);
            }
        }

        /// <summary>
        /// Removes the job from wherever it sits: the root collection if it has no parent folder,
        /// otherwise its parent's children. Nothing happens if no item matches the job's id.
        /// </summary>
        public void RemoveCurrentJob(IJob currentJob)
        {
            JobItemViewModel currentJobItemViewModel = GetCurrentJobViewModelInCollection(currentJob, _jobFolderCollection);

            if (currentJobItemViewModel != null)
            {
                if (currentJobItemViewModel.ParentFolder == null)
                {
                    _jobFolderCollection.Remove(currentJobItemViewModel);
                }
                else
                {
                    currentJobItemViewModel.ParentFolder.RemoveChild(currentJobItemViewModel);
                }
            }
        }

        /// <summary>
        /// Jobs are matched by Info.Id, not by reference. The search descends into each folder
        /// before moving on to later siblings and returns the first match, or null if the tree has
        /// none.
        /// </summary>
        public JobItemViewModel GetCurrentJobViewModelInCollection(IJob currentJob,
            ObservableCollection<ItemBaseViewModel> sourceCollection)
        {
            foreach (var baseViewModel in sourceCollection)
            {
                var jobItemViewModel = baseViewModel as JobItemViewModel;
                var folderViewModel = baseViewModel as FolderViewModel;

                if (jobItemViewModel != null)
                {
                    if (jobItemViewModel.Job.Info.Id != currentJob.Info.Id)
                    {
                        continue;
                    }
                    return jobItemViewModel;
                }

                if (folderViewModel != null)
                {
                    var childJobItemViewModel = GetCurrentJobViewModelInCollection(currentJob,
                        folderViewModel.GetChildrenCollection());
                    if (childJobItemViewModel != null)
                    {
                        return childJobItemViewModel;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A null folder means the whole stored collection, so every job in the tree is returned.
        /// Otherwise, only jobs under that folder are returned, including those in nested
        /// subfolders.
        /// </summary>
        public List<JobItemViewModel> GetJobsInFolder(FolderViewModel folderViewModel)
        {
            List<JobItemViewModel> jobs = new List<JobItemViewModel>();

            FindJobsRecursively(folderViewModel == null ? _jobFolderCollection : folderViewModel.GetChildrenCollection(),
                jobs);

            return jobs;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Appends to the caller's list in depth-first order, descending into each folder as it is
        /// met.
        /// </summary>
        private void FindJobsRecursively(ObservableCollection<ItemBaseViewModel> children,
            List<JobItemViewModel> jobs)
        {
            foreach (var baseViewModel in children)
            {
                var jobItemViewModel = baseViewModel as JobItemViewModel;
                var folderViewModel = baseViewModel as FolderViewModel;
                if (jobItemViewModel != null)
                {
                    jobs.Add(jobItemViewModel);
                }
                else if (folderViewModel != null)
                {
                    FindJobsRecursively(folderViewModel.GetChildrenCollection(), jobs);
                }
            }
        }

        #endregion
    }
}
