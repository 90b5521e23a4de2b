using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Dialogs;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.Assemblies.ToolLibrary
{
    /// <summary>
    /// A library of the user (tools or workholdings): its assemblies, kept in folders, and the
    /// single items of the library. IsToolsView tells which of the two is shown.
    /// </summary>
    public abstract class ToolLibraryViewModel : AssemblyListBaseViewModel, ISupportDragDrop
    {
        /// <summary>Set by LockTool: true when the lock was taken, or none was needed.</summary>
        protected bool _isSuccessful;

        private readonly long _selectedAssemblyId;
        private bool _isToolsView;
        private ObservableCollection<ToolLibraryItemViewModel> _myItems;
        private ObservableCollection<AssemblyNodeViewModel> _assembliesFolderCollection;
        private AssemblyNodeViewModel _selectedAssemblyItem;
        private ToolLibraryItemViewModel _selectedItem;
        private SimpleCommand _newFolderCommand;
        private SimpleCommand _createAssemblyCloneCommand;

        protected ToolLibraryViewModel(IContext context, IActivity activity, ToolLibraryType toolLibraryType, long selectedAssemblyId,
            bool isToolView, bool showCheckBoxAtChildren)
            : base(context, activity, toolLibraryType, showCheckBoxAtChildren)
        {
            _selectedAssemblyId = selectedAssemblyId;
            _isToolsView = isToolView;
            SelectedItemsInItemsView = new ObservableCollection<AssemblyNodeViewModel>();
        }

        public bool IsToolsView
        {
            get => _isToolsView;
            set => SetProperty(ref _isToolsView, value, () => IsToolsView);
        }

        public ObservableCollection<ToolLibraryItemViewModel> MyItems
        {
            get => _myItems;
            private set => SetProperty(ref _myItems, value, () => MyItems);
        }

        /// <summary>Folders with their assemblies, then the assemblies outside any folder.</summary>
        public ObservableCollection<AssemblyNodeViewModel> AssembliesFolderCollection
        {
            get => _assembliesFolderCollection;
            private set => SetProperty(ref _assembliesFolderCollection, value, () => AssembliesFolderCollection);
        }

        public ObservableCollection<AssemblyNodeViewModel> SelectedItemsInItemsView { get; }

        /// <summary>The row picked in the assemblies view; it becomes the only selected one.</summary>
        public AssemblyNodeViewModel SelectedAssemblyItem
        {
            get => _selectedAssemblyItem;
            set
            {
                if (SetProperty(ref _selectedAssemblyItem, value, () => SelectedAssemblyItem))
                {
                    SelectedItems.Clear();
                    if (value != null)
                    {
                        SelectedItems.Add(value);
                    }
                }
            }
        }

        /// <summary>The row picked in the items view; it becomes the only selected one there.</summary>
        public ToolLibraryItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (SetProperty(ref _selectedItem, value, () => SelectedItem))
                {
                    SelectedItemsInItemsView.Clear();
                    if (value != null)
                    {
                        SelectedItemsInItemsView.Add(value);
                    }
                }
            }
        }

        public KeyValueModel SelectedNode => IsToolsView ? (KeyValueModel)SelectedAssemblyItem : SelectedItem;

        public bool IsSharedColumnVisible => GetUser().WorkgroupId != null;

        public override bool IsItemsSourceEmpty => !IsBusy && (IsToolsView ? !_assembliesCollection.AnyOpt() : !MyItems.AnyOpt());

        public SimpleCommand NewFolderCommand => _newFolderCommand ?? (_newFolderCommand = new SimpleCommand(CreateNewFolder, p => IsToolsView));

        /// <summary>Starts building a new assembly for this library.</summary>
        public SimpleCommand CreateAssemblyCloneCommand => _createAssemblyCloneCommand ?? (_createAssemblyCloneCommand = new SimpleCommand(CreateNewAssembly, p => IsToolsView));

        protected bool IsWorkholdingLibrary => _toolLibraryType == ToolLibraryType.MyWorkholdings;

        /// <summary>The Copy to dialog's job: the selected library tools are copied into it.</summary>
        public override object PerformAddOrCopyOperation(IJob targetJob) =>
            SelectedAssembliesRows.Select(a => GetUser().CopyToolToJob(a.ToolAssembly.Info.Id, targetJob.Info.Id)).ToList();

        protected override IList<AssemblyNodeViewModel> SelectedNodes => IsToolsView ? SelectedItems : SelectedItemsInItemsView;

        /// <summary>Details of one picked assembly of the library: its detail dialog (notes, authors); of an item, the item's.</summary>
        protected override bool CanDetailsTool(object obj) => (IsToolsView && SelectedAssembly != null) || base.CanDetailsTool(obj);

        protected override void OnDetailsTool(object obj)
        {
            if (IsToolsView && SelectedAssembly != null)
                _context.Get<IWindowPopupService>().ShowDialog(new ToolAssemblyDetailViewModel(_context, SelectedAssembly));
            else
                base.OnDetailsTool(obj);
        }

        /// <summary>
        /// Runs action once the assembly is locked for this user. Only a shared assembly of a user
        /// in a workgroup needs the lock; when another user holds it the error is shown and false
        /// is returned without running action.
        /// </summary>
        protected bool LockTool(IToolAssembly assembly, Func<bool> action)
        {
            if (GetUser().WorkgroupId != null && assembly.Info.IsShared == true)
            {
                var result = GetProvider<IWorkgroupDataProvider>().LockTool(assembly.Info.Id);
                if (result.CollaborationOperationResult != CollaborationOperationResult.Successful)
                {
                    _isSuccessful = false;
                    _activity.AssemblyActions.ShowWorkgroupResultError(result);
                    return false;
                }
            }

            _isSuccessful = true;
            return action();
        }

        public ImageSource DragClueImage { get; set; }

        public string DragClueMessage { get; set; }

        /// <summary>
        /// In the assemblies view the selected rows move into the folder dropped on, or into the
        /// folder of the assembly dropped on: only rows of one folder move together, into
        /// another folder, and never a folder into itself or its sub folders.
        /// </summary>
        public bool CanDragDrop(object target)
        {
            var toFolderId = FolderIdOf(target);
            var moved = SelectedItems.ToList();
            if (!IsToolsView || toFolderId == null || !moved.Any())
            {
                return false;
            }

            var fromFolderId = ParentFolderIdOf(moved[0]);
            return fromFolderId != null && fromFolderId != toFolderId && moved.All(m => ParentFolderIdOf(m) == fromFolderId) &&
                !moved.OfType<AssemblyFolderViewModel>().Any(f => f.FolderInfo.FolderId == toFolderId || Holds(f, toFolderId.Value));
        }

        /// <summary>Moves the selected rows as CanDragDrop allows, then reloads the library.</summary>
        public bool PerformDrop(object target)
        {
            if (!CanDragDrop(target))
            {
                return false;
            }

            var moved = SelectedItems.ToList();
            var toFolderId = FolderIdOf(target).Value;
            ExecuteAsync(() => GetProvider<IFolderDataProvider>().MoveSiblingToolsAndFoldersToFolder(
                    moved.OfType<AssemblyViewModel>().Select(a => a.ToolAssembly.Info.Id).ToList(),
                    moved.OfType<AssemblyFolderViewModel>().Select(f => f.FolderInfo.FolderId).ToList(), toFolderId),
                () => GetDispatcherContext().BeginInvoke(() => LoadToolLibraryAssembliesAsyc(true, Resource.RefreshingList)));
            return true;
        }

        /// <summary>
        /// The selected tools are removed from the library as a job's Tools tab deletes its assemblies: asked first, then
        /// the library read again.
        /// </summary>
        protected override void DeleteAssembly(object obj)
        {
            var infos = SelectedAssembliesRows.Select(a => a.ToolAssembly.Info).ToList();
            if (!infos.Any() || !MessageHelper.ConfirmUserRequest(Resource.DeleteMultipleAssembliesFromJobWarning, Resource.DeleteAssembly))
            {
                return;
            }

            ExecuteAsync(() => GetUser().DeleteToolAssemblies(infos),
                () => GetDispatcherContext().BeginInvoke(() => LoadToolLibraryAssembliesAsyc(true, Resource.RefreshingList)));
        }

        /// <summary>A folder row is renamed in the library; an assembly row as the base renames it.</summary>
        protected override void RenameAssembly(object obj)
        {
            if (!(SelectedAssemblyItem is AssemblyFolderViewModel folder))
            {
                base.RenameAssembly(obj);
                return;
            }

            var dialog = new RenameViewModel(Resource.Rename, Resource.Name, folder.Name);
            if (!dialog.ShowModal(this))
                return;

            var name = dialog.NewName.Trim();
            ExecuteAsync(() =>
                {
                    var result = GetProvider<IFolderDataProvider>().UpdateFolder(folder.FolderInfo.FolderId, name, !folder.IsExpanded);
                    if (result?.FolderOperationResult == FolderOperationResult.Success)
                        GetDispatcherContext().Invoke(() =>
                        {
                            folder.UpdateFolderInfo(result.FolderInfo);
                            folder.RefreshName(name);
                        });
                });
        }

        /// <summary>
        /// After a failed operation on a locked assembly the lock is given back.
        /// </summary>
        protected void HandleException(IToolAssembly assembly)
        {
            if (_isSuccessful && GetUser().WorkgroupId != null && assembly.Info.IsShared == true)
            {
                GetProvider<IWorkgroupDataProvider>().UnLockTool(assembly.Info.Id);
            }
        }

        /// <summary>
        /// Reads the library in the background and rebuilds the folders, the assemblies and the
        /// items. The assembly the view was opened with stays selected.
        /// </summary>
        protected void LoadToolLibraryAssembliesAsyc(bool showWaitMessage, string waitMessage)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    var libraryInfo = IsWorkholdingLibrary ? GetUser().MyWorkholdingsInfo : GetUser().MyToolsInfo;
                    return new
                    {
                        libraryInfo.FolderInfos,
                        Assemblies = FetchToolItemsCore(libraryInfo.ToolAssemblies),
                        Items = (libraryInfo.ToolItems ?? new List<IToolProductInfoExt>()).Select(i => new ToolLibraryItemViewModel(_context, i, ItemOriginType)).ToList()
                    };
                },
                (tok, library) => GetDispatcherContext().Invoke(() =>
                {
                    _assembliesCollection = new ObservableCollection<AssemblyViewModel>(library.Assemblies);
                    foreach (var assembly in library.Assemblies)
                    {
                        assembly.OnRowExpandStateChanged += AssemblyRowExpandStateChangedHandler;
                    }

                    var folders = (library.FolderInfos ?? new List<IFolderInfo>()).ToDictionary(f => f.FolderId, f => new AssemblyFolderViewModel(_context, f, ItemOriginType));
                    var roots = new ObservableCollection<AssemblyNodeViewModel>();
                    foreach (var folder in folders.Values)
                    {
                        if (folders.TryGetValue(folder.FolderInfo.ParentFolderId, out var parent))
                        {
                            parent.AddChild(folder);
                        }
                        else
                        {
                            roots.Add(folder);
                        }
                    }

                    foreach (var assembly in library.Assemblies)
                    {
                        if (folders.TryGetValue(assembly.ParentFolderId, out var folder))
                        {
                            folder.AddChild(assembly);
                        }
                        else
                        {
                            roots.Add(assembly);
                        }
                    }

                    MyItems = new ObservableCollection<ToolLibraryItemViewModel>(library.Items);
                    AssembliesFolderCollection = roots;
                    SelectedItemsInItemsView.Clear();
                    SelectedAssemblyItem = library.Assemblies.FirstOrDefault(a => a.ToolAssembly.Info.Id == _selectedAssemblyId);
                    RefreshColumnsHeaders();
                    RaisePropertyChanged(() => AssembliesCollection);
                    RaisePropertyChanged(() => IsItemsSourceEmpty);
                }),
                showWaitMessage ? waitMessage : null);
        }

        private static int? FolderIdOf(object row) =>
            row is AssemblyFolderViewModel folder ? folder.FolderInfo.FolderId : (row as AssemblyViewModel)?.ParentFolderId;

        private static int? ParentFolderIdOf(AssemblyNodeViewModel row) =>
            row is AssemblyFolderViewModel folder ? folder.FolderInfo.ParentFolderId : (row as AssemblyViewModel)?.ParentFolderId;

        private static bool Holds(AssemblyFolderViewModel folder, int folderId) =>
            folder.Items.OfType<AssemblyFolderViewModel>().Any(f => f.FolderInfo.FolderId == folderId || Holds(f, folderId));

        private void CreateNewFolder(object obj)
        {
            var location = IsWorkholdingLibrary ? FolderLocationType.MyWorkholdings : FolderLocationType.MyTools;
            ExecuteAsync(() => { GetProvider<IFolderDataProvider>().CreateFolder(location, Resource.NewFolder, 0); },
                () => GetDispatcherContext().BeginInvoke(() => LoadToolLibraryAssembliesAsyc(true, Resource.RefreshingList)));
        }

        private void CreateNewAssembly(object obj)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    var job = GetUser().AddMyToolJobToUser();
                    GetUser().CurrentJob = job;
                    var assembly = job.AddTempToolAssembly();
                    job.CurrentToolAssembly = assembly;
                    return assembly;
                },
                (tok, assembly) => GetDispatcherContext().BeginInvoke(() => assembly.StartBuildingNew(ClientBranding.Instance.SelectedBrand.Brand)),
                Resource.LoadingData);
        }
    }
}
