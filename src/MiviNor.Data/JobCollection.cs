/*
 * Acts as the root navigation page for job work and rebuilds the shared navigation history before
 * moving to a job or one of its sub-pages. Each StartEditing/StartAdd method first resets history
 * to this collection, optionally followed by the job, then adds the target page through
 * AddHistoryPage. StartJobManagement instead resets the pointer and points it straight at the
 * collection.
 */
using MiviNor.Interface;
using MiviNor.Data.NcMachine;

namespace MiviNor.Data
{
    public class JobCollection : NavigationPointer, IJobCollection
    {
        public override bool IsRootPage => true;

        public JobCollection() : base()
        {
            CurrentNavigationHistory = new NavigationHistory();
        }

        public override string ToString()
        {
            return Common.ClientLocalizableResources.Resource.JobWelcomePageTitle;
        }

        /// <summary>
        /// With a job, the book ends as [this collection, job]. With null, it holds only this
        /// collection. Clearing Book before AddPage keeps the root first.
        /// </summary>
        public void ResetHistory(IJob job = null)
        {
            ResetPointer();
            CurrentNavigationHistory.Book.Clear();
            CurrentNavigationHistory.AddPage(this);
            if(job != null)
            {
                CurrentNavigationHistory.AddPage(job);
            }
        }

        public void StartJobManagement()
        {
            ResetPointer();
            Pointer = this;
        }

        public void StartEditingJob(IJob job)
        {
            // Sets the owner's current job before history is rebuilt. Here the job is added by
            // AddHistoryPage, not by ResetHistory.
            job.Info.Owner.CurrentJob = job;
            ResetHistory();
            CurrentNavigationHistory.AddHistoryPage(job);
        }
        public void StartEditingJobAssemblies(IJob job)
        {
            ResetHistory(job);
            CurrentNavigationHistory.AddHistoryPage(job.ToolAssemblies);
        }

        public void StartEditingJobToolAssemblies(IJob job)
        {
            ResetHistory(job);
            CurrentNavigationHistory.AddHistoryPage(job.ToolAssemblies);
        }

        public void StartEditingJobWorkholdingAssemblies(IJob job)
        {
            ResetHistory(job);
            CurrentNavigationHistory.AddHistoryPage(job.WorkholdingAssemblies);
        }


        public void StartEditingJobFeatures(IJob job)
        {
            ResetHistory(job);
            CurrentNavigationHistory.AddHistoryPage(job.FeatureCollectionPointer);
        }

        public void StartAddNewMachine(IJob job)
        {
            ResetHistory(job);
            // A new, empty NcMachineExt becomes the target page after the job.
            CurrentNavigationHistory.AddHistoryPage(new NcMachineExt());

        }


    }
}
