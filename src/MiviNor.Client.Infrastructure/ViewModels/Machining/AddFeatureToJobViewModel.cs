using System;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// The job picker of "Add to other job(s)" for a machining feature: confirming hands the
    /// selected job to AddFeatureToJob.
    /// </summary>
    public class AddFeatureToJobViewModel : AddToolToViewModel
    {
        public AddFeatureToJobViewModel(IContext context, IActivity activity) : this(context, activity, new FeatureToJobAction())
        {
        }

        private AddFeatureToJobViewModel(IContext context, IActivity activity, FeatureToJobAction action)
            : base(context, activity, false, action)
        {
            action.Owner = this;
        }

        /// <summary>
        /// Adds the feature to the given job; the result is passed on as the operation's result.
        /// </summary>
        public Func<IJob, bool> AddFeatureToJob { get; set; }

        private class FeatureToJobAction : IAddToolToJobAction
        {
            public AddFeatureToJobViewModel Owner { get; set; }

            public object PerformAddOrCopyOperation(IJob targetJob)
            {
                return Owner.AddFeatureToJob(targetJob);
            }

            public bool AfterAddOrCopyOperation(object result, IJob targetJob)
            {
                return result is bool added && added;
            }
        }
    }
}
