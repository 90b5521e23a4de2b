/*
 * Presents a job feature as an expandable, checkable node whose Text and Name are copied from the
 * feature's name and whose children are assembly view models. The name is copied once in the
 * constructor, so NotifyOnRename must be called after a rename for the displayed name to follow.
 */
namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
    using Data;
    using Infrastructure.View_Models.Assemblies;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using Interface;

    public class JobFeatureViewModel : KeyValueModel, IExpandableKeyValueModel
    {
        #region Interface Implementation

        public int? ImageId { get; set; }

        public int FeatureSourceId
        {
            get;
            protected set;
        }

        public bool IsExpanded { get; set; }

        #endregion

        public IFeature Feature { get; protected set; }

        /// <summary>
        /// Created empty by the constructor; the private setter means callers fill this list rather
        /// than replace it.
        /// </summary>
        public IList<AssemblyViewModel> Items { get; private set; }

        public JobFeatureViewModel(IFeature feature)
        {
            Feature = feature;

            Text = Feature.Info.FeatureName;

            Name = Text;

            IsExpanded = true;

            IsSelectCheckboxVisible = true;

            Items = new List<AssemblyViewModel>();

            FeatureSourceId = feature.Info.FeatureId;
        }

        /// <summary>
        /// Notifies UI on rename of Job Feature.
        /// </summary>
        public void NotifyOnRename()
        {
            Text = Feature.Info.FeatureName;
            Name = Text;
            RaisePropertyChanged(() => Name);
            RaisePropertyChanged(() => Text);
        }
    }
}
