/*
 * Lists a job's features as rows ordered by sequence, each holding its tool assemblies numbered
 * from one, and offers commands on the rows the user has selected. Loading, importing, deleting
 * and copying all go through ExecuteAsync: the job work runs as the task, and its continuation
 * calls LoadFeatures again. LoadFeatures reloads the job's features and swaps in a fresh Features
 * collection on the dispatcher. Commands acting on one feature need exactly one selected row;
 * delete and copy need at least one.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Dialogs;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
    /// <summary>
    /// The features of a job, each with the tool assemblies made for it, and the commands that
    /// act on the selected features.
    /// </summary>
    public class JobFeaturesViewModel : ActivityViewModel
    {
        private readonly IActivity _activity;
        private ObservableCollection<JobFeatureViewModel> _features;
        private KeyValueModel _selectedJobFeatureItem;

        /// <summary>
        /// SelectedItems is created before the commands because their CanExecute reads it, and
        /// LoadFeatures comes last because it reads Job.
        /// </summary>
        public JobFeaturesViewModel(IContext context, IActivity activity, IJob job) : base(context)
        {
            _activity = activity;
            Job = job;
            SelectedItems = new ObservableCollection<JobFeatureViewModel>();

            // Edit, rename and details are enabled only with exactly one row selected; delete and
            // copy are enabled with one or more.
            EditCommand = new SimpleCommand(o => EditFeature(SingleSelectedFeature), o => SingleSelectedFeature != null);
            RenameCommand = new SimpleCommand(o => RenameFeature(SingleSelectedFeature), o => SingleSelectedFeature != null);
            DetailsCommand = new SimpleCommand(o => ShowFeatureDetails(SingleSelectedFeature), o => SingleSelectedFeature != null);
            DeleteCommand = new SimpleCommand(o => DeleteSelectedFeatures(), o => SelectedItems.Any());
            CopyFeatureCommand = new SimpleCommand(o => CopySelectedFeatures(), o => SelectedItems.Any());

            // The features are loaded as soon as the view model is built.
            LoadFeatures();
        }

        public IJob Job { get; }

        public ObservableCollection<JobFeatureViewModel> Features
        {
            get { return _features; }
            private set
            {
                // FeatureSummaryItems and IsItemsSourceEmpty both derive from Features, so both
                // are raised after every replacement.
                SetProperty(ref _features, value, nameof(Features));
                RaisePropertyChanged(nameof(FeatureSummaryItems));
                RaisePropertyChanged(nameof(IsItemsSourceEmpty));
            }
        }

        /// <summary>
        /// The feature rows as list rows; each feature row holds its assemblies.
        /// </summary>
        public IEnumerable<KeyValueModel> FeatureSummaryItems => Features ?? Enumerable.Empty<KeyValueModel>();

        public ObservableCollection<JobFeatureViewModel> SelectedItems { get; }

        /// <summary>
        /// The row last picked, a feature or one of its assemblies.
        /// </summary>
        public KeyValueModel SelectedJobFeatureItem
        {
            get { return _selectedJobFeatureItem; }
            set { SetProperty(ref _selectedJobFeatureItem, value, nameof(SelectedJobFeatureItem)); }
        }

        /// <summary>
        /// While busy this is false whatever Features holds; otherwise it is true when there are no
        /// feature rows.
        /// </summary>
        public bool IsItemsSourceEmpty => !IsBusy && !Features.AnyOpt();

        public string DescriptionHeader => Resource.Description;

        public string CatalogNumberHeader => Resource.Designation;

        public string GradeHeader => Resource.GradeOrCoating;

        public string OrderNumberHeader => Resource.PartNumber;

        public bool IsCustomerPartNumberColumnVisible => ClientBranding.Instance.SelectedBrand.CanUseInventorySystem;

        public bool IsBrandColumnVisible => Get<IApplicationConfiguration>().AppIdentity.PrivateLabel.IsMcApp();

        public ICommand EditCommand { get; }
        public ICommand RenameCommand { get; }
        public ICommand DeleteCommand { get; }
        public ICommand DetailsCommand { get; }
        public ICommand CopyFeatureCommand { get; }

        /// <summary>
        /// Null when no row or several rows are selected, which is what disables the single-row
        /// commands.
        /// </summary>
        private JobFeatureViewModel SingleSelectedFeature => SelectedItems.Count == 1 ? SelectedItems[0] : null;

        /// <summary>
        /// Adds the imported features to the job and reloads the list.
        /// </summary>
        public void ImportFeatures(IEnumerable<IJobFeatureInfoExt> features)
        {
            // A null argument becomes an empty list, and the input is copied once, before the
            // background work starts.
            var featureInfos = features?.ToList() ?? new List<IJobFeatureInfoExt>();
            // ToList makes the adds happen inside the background work, since Select alone would
            // add nothing until enumerated; the reload follows.
            ExecuteAsync(CancellationToken.None,
                () => featureInfos.Select(Job.AddFeature).ToList(),
                (token, added) => LoadFeatures(),
                Resource.LoadingJobFeatures);
        }

        private void LoadFeatures()
        {
            ExecuteAsync(CancellationToken.None,
                () =>
                {
                    Job.ReloadFeatures();
                    // Rows follow Info.Sequence and keep Job.Features order on ties: sequences 3,
                    // 1, 1 become 1, 1, 3, with the two ones in their original order.
                    return Job.Features.OrderBy(f => f.Info.Sequence).Select(CreateFeatureRow).ToList();
                },
                (token, rows) => GetDispatcherContext().Invoke(() =>
                {
                    // The selection is cleared before the new rows arrive, so no command acts on a
                    // row from the old collection.
                    SelectedItems.Clear();
                    SelectedJobFeatureItem = null;
                    Features = new ObservableCollection<JobFeatureViewModel>(rows);
                }),
                Resource.LoadingJobFeatures);
        }

        private JobFeatureViewModel CreateFeatureRow(IFeature feature)
        {
            var row = new JobFeatureViewModel(feature);
            // Assemblies are numbered per feature from 1: a feature with three gets 1, 2 and 3,
            // and a null AssemblyCollection gives no child rows.
            var index = 1;
            foreach (var assembly in feature.AssemblyCollection ?? Enumerable.Empty<IToolAssembly>())
            {
                row.Items.Add(new AssemblyViewModel(assembly, this, ItemOriginType.Job, index++));
            }

            return row;
        }

        /// <summary>
        /// The feature becomes the job's current one and the advisor opens on it; what the
        /// advisor adds then replaces the feature.
        /// </summary>
        private void EditFeature(JobFeatureViewModel row)
        {
            // The job's current feature is set before the advisor starts on that same feature.
            Job.CurrentFeature = row.Feature;
            _activity.SearchActions.StartToolAdvisor(row.Feature);
        }

        private void RenameFeature(JobFeatureViewModel row)
        {
            var dialog = new RenameViewModel(Resource.Rename, Resource.FeatureName, row.Feature.Info.FeatureName);
            // Cancelling the dialog changes nothing; on confirmation the name is trimmed, so "
            // Pocket " becomes "Pocket".
            if (!dialog.ShowModal(this))
                return;

            var info = row.Feature.Info;
            info.FeatureName = dialog.NewName.Trim();
            // The update runs in the background, and only after it finishes is the row told of the
            // rename, on the dispatcher.
            ExecuteAsync(() => Job.UpdateJobFeature(info), () => GetDispatcherContext().Invoke(row.NotifyOnRename));
        }

        /// <summary>
        /// Shows the parameters the feature was defined with, one "name: value" per line.
        /// </summary>
        private void ShowFeatureDetails(JobFeatureViewModel row)
        {
            // Null parameters give an empty dialog; otherwise {Depth: 5, Width: 12} shows two
            // lines, "Depth: 5" and "Width: 12", in the dictionary's order.
            var parameters = row.Feature.Info.Parameters ?? new Dictionary<string, string>();
            var content = string.Join(System.Environment.NewLine, parameters.Select(p => p.Key + ": " + p.Value));
            ShowDialog(new TextboxDialogViewModel(content, row.Feature.Info.FeatureName), false);
        }

        /// <summary>
        /// The features are deleted together with their tool assemblies, after the user agrees.
        /// </summary>
        private void DeleteSelectedFeatures()
        {
            var features = SelectedItems.Select(row => row.Feature).ToList();
            // Two or more features get the plural warning, and declining it deletes nothing.
            var warning = features.Count > 1 ? Resource.DeleteMultipleFeatureFromJobWarning : Resource.DeleteFeatureFromJobWarning;
            if (!MessageHelper.ConfirmUserRequest(warning, Resource.DeleteFeature))
                return;

            // The list was taken before the dialog, so the features deleted are those selected
            // when the command ran; the list is reloaded afterwards.
            ExecuteAsync(CancellationToken.None,
                () => Job.DeleteJobFeatures(features, true),
                (token, results) => LoadFeatures(),
                Resource.DeletingFeature);
        }

        private void CopySelectedFeatures()
        {
            // Each selected feature's Info is passed to CopyJobFeatures in the background, then
            // the list reloads to show the copies.
            var featureInfos = SelectedItems.Select(row => row.Feature.Info).ToList();
            ExecuteAsync(CancellationToken.None,
                () => Job.CopyJobFeatures(featureInfos),
                (token, ids) => LoadFeatures(),
                Resource.CopyingJobFeature);
        }
    }
}
