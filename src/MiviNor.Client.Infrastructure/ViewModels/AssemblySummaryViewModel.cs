using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// The assemblies of the current job, either its tools or its workholdings, as a list that can
    /// be reordered, copied, deleted and opened.
    /// </summary>
    public abstract class AssemblySummaryViewModel : AssemblyListBaseViewModel
    {
        private KeyValueModel _selectedJobAssemblyItem;
        private SimpleCommand _addMiscellaneousItemsCommand;
        private SimpleCommand _copyAssemblyCommand;

        protected AssemblySummaryViewModel(IContext context, IActivity activity, ToolLibraryType toolLibraryType, bool showCheckBoxAtChildren)
            : base(context, activity, toolLibraryType, showCheckBoxAtChildren)
        {
        }

        /// <summary>
        /// The row last picked; setting it makes it the only selected row.
        /// </summary>
        public KeyValueModel SelectedJobAssemblyItem
        {
            get => _selectedJobAssemblyItem;
            set
            {
                if (SetProperty(ref _selectedJobAssemblyItem, value, () => SelectedJobAssemblyItem))
                {
                    SelectedItems.Clear();
                    if (value is AssemblyNodeViewModel node)
                    {
                        SelectedItems.Add(node);
                    }
                }
            }
        }

        public bool IsCustomerPartNumberColumnVisible => ClientBranding.Instance.SelectedBrand.CanUseInventorySystem;

        public SimpleCommand FeedsAndSpeedsCommand => Commands.Commands.FeedsAndSpeedsCommands.ShowFeedsAndSpeedsCommands;

        /// <summary>
        /// Opens the catalog to pick items that are added to the given (or selected) assembly.
        /// </summary>
        public SimpleCommand AddMiscellaneousItemsCommand => _addMiscellaneousItemsCommand ?? (_addMiscellaneousItemsCommand = new SimpleCommand(
            p => AddMiscellaneousItems(p as IToolAssembly ?? SelectedAssembly),
            p => (p as IToolAssembly ?? SelectedAssembly) != null && !(p as IToolAssembly ?? SelectedAssembly).Info.IsRestricted));

        public SimpleCommand CopyAssemblyCommand => _copyAssemblyCommand ?? (_copyAssemblyCommand = new SimpleCommand(CopyAssemblies,
            p => SelectedAssembliesRows.Any(a => !a.ToolAssembly.Info.IsRestricted)));

        public override void Enter(object obj)
        {
            LoadAssemblies();
        }

        /// <summary>
        /// Moves the assembly to the new position and stores the order of the job.
        /// </summary>
        public void UpateAssemblyToolItemCollectionIndex(AssemblyViewModel assemblyViewModel, int newIndex)
        {
            var oldIndex = _assembliesCollection.IndexOf(assemblyViewModel);
            if (oldIndex < 0 || newIndex < 0 || newIndex >= _assembliesCollection.Count || oldIndex == newIndex)
            {
                return;
            }

            GetDispatcherContext().Invoke(() => _assembliesCollection.Move(oldIndex, newIndex));
            GetCurrentJob().ReorderToolAssemblies(_assembliesCollection.Select(a => a.ToolAssembly.Info.Id).ToList(), _toolLibraryType);
        }

        protected IAssemblyCollection GetJobAssemblies(IJob job)
        {
            return _toolLibraryType == ToolLibraryType.Workholding ? (IAssemblyCollection)job.WorkholdingAssemblies : job.ToolAssemblies;
        }

        /// <summary>
        /// Reads the assemblies of the current job in the background and shows them.
        /// </summary>
        protected void LoadAssemblies(string waitMessage = null)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () => FetchToolItemsCore(GetJobAssemblies(GetCurrentJob())),
                (tok, assemblies) => GetDispatcherContext().Invoke(() =>
                {
                    _assembliesCollection = new ObservableCollection<AssemblyViewModel>(assemblies);
                    foreach (var assembly in assemblies)
                    {
                        assembly.OnRowExpandStateChanged += AssemblyRowExpandStateChangedHandler;
                        assembly.AssemblyMoved += AssemblyMovedHandler;
                    }

                    SelectedItems.Clear();
                    RefreshColumnsHeaders();
                    RaisePropertyChanged(() => AssembliesCollection);
                    RaisePropertyChanged(() => IsItemsSourceEmpty);
                    RaisePropertyChanged(() => IsExpandedAllRows);
                }),
                waitMessage ?? Resource.LoadingList);
        }

        protected override void DeleteAssembly(object obj)
        {
            var infos = SelectedAssembliesRows.Select(a => a.ToolAssembly.Info).ToList();
            if (!infos.Any() || !MessageHelper.ConfirmUserRequest(Resource.DeleteMultipleAssembliesFromJobWarning, Resource.DeleteAssembly))
            {
                return;
            }

            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () => GetCurrentJob().DeleteToolAssemblies(infos),
                (tok, results) => GetDispatcherContext().BeginInvoke(() => LoadAssemblies()),
                Resource.Deleting);
        }

        protected override void OnMoveAssemblyUp(object obj)
        {
            MoveSelectedAssembly(-1);
        }

        protected override void OnMoveAssemblyDown(object obj)
        {
            MoveSelectedAssembly(1);
        }

        protected override void HandleToolCopiedEvent(object sender, ICopiedToolResultInfo resultInfo)
        {
            LoadAssemblies();
        }

        /// <summary>
        /// A row moved in the list by the view: the job stores the list's new order.
        /// </summary>
        private void AssemblyMovedHandler(object sender, System.EventArgs e)
        {
            var ids = _assembliesCollection.Select(a => a.ToolAssembly.Info.Id).ToList();
            StoreOrder(() => GetCurrentJob().ReorderToolAssemblies(ids, _toolLibraryType));
        }

        private void MoveSelectedAssembly(int offset)
        {
            var row = SelectedAssembliesRows.FirstOrDefault();
            if (row == null)
            {
                return;
            }

            var newIndex = _assembliesCollection.IndexOf(row) + offset;
            StoreOrder(() => UpateAssemblyToolItemCollectionIndex(row, newIndex));
        }

        /// <summary>
        /// Stores the job's order in the background, then reads the list again, as after a delete, so that its rows
        /// show in the stored order with their new numbers.
        /// </summary>
        private void StoreOrder(System.Action store)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    store();
                    return true;
                },
                (tok, stored) => GetDispatcherContext().BeginInvoke(() => LoadAssemblies()),
                Resource.ReorderingAssemblies);
        }

        private void CopyAssemblies(object obj)
        {
            var assemblies = SelectedAssembliesRows.Where(a => !a.ToolAssembly.Info.IsRestricted).Select(a => a.ToolAssembly).ToList();
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () => GetCurrentJob().CopyToolAssemblies(assemblies),
                (tok, ids) => GetDispatcherContext().BeginInvoke(() => LoadAssemblies()),
                Resource.LoadingData);
        }

        /// <summary>
        /// The assembly becomes the current one of the job and the catalog is opened on it, so the
        /// picked items are added to it.
        /// </summary>
        private void AddMiscellaneousItems(IToolAssembly assembly)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    GetCurrentJob().CurrentToolAssembly = assembly;
                    return assembly;
                },
                (tok, a) => GetDispatcherContext().BeginInvoke(() => a.StartBuildingNew(ClientBranding.Instance.SelectedBrand.Brand)),
                Resource.LoadingData);
        }
    }
}
