/*
 * Drives the page for one tool assembly. Initialize stores the assembly, clears the selection and
 * projection data, prepares the graphics view and calls LoadAssembly. In the background
 * LoadAssembly walks the tool tree from its root along the first workpiece-side neighbour, adds
 * related-item and miscellaneous groups, and collects warnings, projection length data and brand
 * column headers; then, on the dispatcher, it updates the row collection in place and raises
 * change notifications. Selecting a row refreshes the selected-item properties and the CanExecute
 * state of the row commands, which act on the selected tool item or misc item; a delete reloads
 * the whole page. Title and description edits are saved in the background through the user, and
 * most commands are created on first read and cached.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers.Export;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Client.Infrastructure.View_Models.My_Workshop;
using MiviNor.Client.Infrastructure.View_Models.Workbench;
using MiviNor.Client.Infrastructure.Views;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.Data.ProductTree;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.ReportMcud;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Page of one tool assembly: its tool items and additional items as rows, the 3D view, and
    /// the commands on the selected row. One instance is reused for every assembly shown; each is
    /// loaded by Initialize.
    /// </summary>
    public class ToolAssemblyPageViewModel : ActivityViewModel
    {
        private readonly IContext _context;
        private readonly IActivity _activity;
        /// <summary>
        /// Created once in the constructor and shared by every assembly the page shows.
        /// </summary>
        private readonly ObjectFileDownloadViewModel _fileDownloadViewModel;
        /// <summary>
        /// Feeds the "Add to" menu; MenuItems points it at the current assembly on each read.
        /// </summary>
        private readonly ICopyToolToViewModel _copyToolToViewModel;

        /// <summary>
        /// Replaced by each Initialize; background work takes a local copy so a later Initialize
        /// does not change its target.
        /// </summary>
        private IToolAssembly _toolAssembly;
        private AssemblyNodeViewModel _selectedNode;
        /// <summary>
        /// Never replaced, only edited in place by LoadAssembly, so bindings keep the same
        /// collection.
        /// </summary>
        private ObservableCollection<AssemblyNodeViewModel> _assemblyToolItems = new ObservableCollection<AssemblyNodeViewModel>();
        /// <summary>
        /// A new collection is made on each load, which is why LoadAssembly raises its change.
        /// </summary>
        private ObservableCollection<ResultMessageViewModel> _errorAndWarningMessages;
        /// <summary>
        /// Null until the first load ends and cleared again by Initialize, which keeps
        /// EditProjectionLengthCommand disabled meanwhile.
        /// </summary>
        private Dictionary<long, IToolExtensionInfo> _extensionInfos;
        /// <summary>
        /// Brand-specific column titles keyed by property name; the header properties fall back to
        /// resource texts when an entry is missing.
        /// </summary>
        private Dictionary<string, string> _brandHeaders;
        private bool _showPartLegend;
        private bool _isGraphicViewExpanded;
        /// <summary>
        /// Holds the list returned by the last read of MenuItems.
        /// </summary>
        private List<MenuItemViewModel> _menuItems;

        private SimpleCommand _deleteToolCommand;
        private SimpleCommand _editToolCommand;
        private SimpleCommand _detailsToolCommand;
        private SimpleCommand _insertAboveCommand;
        private SimpleCommand _editProjectionLengthCommand;
        private SimpleCommand _addMiscellaneousItemsCommand;
        private SimpleCommand _sendCopyToCommand;
        private SimpleCommand _exportAssemblyCommand;
        private SimpleCommand _machineAdapterAdvisorCommand;
        private SimpleCommand _addToolAssemblyToJobCommand;
        private SimpleCommand _clickHereForDetailsCommand;

        public ToolAssemblyPageViewModel(IContext context, IActivity activity) : base(context)
        {
            _context = context;
            _activity = activity;
            _fileDownloadViewModel = new ObjectFileDownloadViewModel(context, activity);
            _copyToolToViewModel = new CopyToolFromJobViewModel(context, activity, ToolLibraryType.ToolLibrary, null);
            GraphicsViewModel = new GraphicsViewModel(context, activity);
            // The 3D view's report-problem action is routed to ReportProblem on this page.
            GraphicsViewModel.OnReportProblemHandler = ReportProblem;
        }

        /// <summary>Asks what the problem with the assembly's model is, the components missing from it given, and reports it for the assembly.</summary>
        private void ReportProblem()
        {
            // A local copy, so the callback reports for the assembly shown when the dialog opened.
            var assembly = _toolAssembly;
            // An assembly with no missing 3D components gives an empty list.
            var missing = assembly.Missing3DComponents?.Select(c => c.CatalogNumber).ToList() ?? new List<string>();
            // The callback returns null when the job owner accepts the report, and the error text
            // when it does not.
            Get<IWindowPopupService>().ShowDialog(new ReportProblemViewModel(missing,
                (kind, text, infos) => assembly.Info.JobOwner.ReportAssemblyProblem(assembly, kind, text, infos) ? null : Resource.ErrorsOccurred,
                GetDispatcherContext(), Get<IWindowPopupService>(), true));
        }

        #region Properties

        public IToolAssembly ToolAssembly => _toolAssembly;

        /// <summary>
        /// The assembly's title; a changed text is stored in the background.
        /// </summary>
        public string ToolAssemblyTitle
        {
            // Null while no assembly is loaded.
            get => _toolAssembly?.Info.Title;
            set
            {
                // No assembly, or an unchanged title, means nothing is saved.
                if (_toolAssembly == null || value == _toolAssembly.Info.Title)
                {
                    return;
                }

                // Captured so the background update goes to this assembly even if Initialize runs
                // meanwhile.
                var assembly = _toolAssembly;
                // After the save the title is announced again, so the view rereads it from the
                // assembly info.
                ExecuteAsync(() => GetUser().UpdateToolAssembly(assembly, new ToolAssemblyInfoExtended(value, assembly.Info.Description, assembly.Info.Id)),
                    () => RaisePropertyChanged(() => ToolAssemblyTitle));
            }
        }

        /// <summary>How tool items added to the assembly are connected.</summary>
        public ToolItemConnectionMode DefaultAssemblyToolItemEditMode
        {
            // Undefined while no assembly is loaded.
            get => _toolAssembly?.ToolItemConnectionMode ?? ToolItemConnectionMode.Undefined;
            set
            {
                if (_toolAssembly == null)
                {
                    return;
                }

                // Written straight into the assembly; nothing is saved in the background here.
                _toolAssembly.ToolItemConnectionMode = value;
                RaisePropertyChanged(() => DefaultAssemblyToolItemEditMode);
            }
        }

        /// <summary>The branding of the assembly's brand, else of the selected brand.</summary>
        public ClientBrandingItem ClientBrandingInfo =>
            ClientBranding.Instance.Brands.FirstOrDefault(b => _toolAssembly?.Info.Brands?.Contains(b.Brand) == true) ?? ClientBranding.Instance.SelectedBrand;

        /// <summary>Lists the free-form connections of the assembly.</summary>
        public SimpleCommand ClickHereForDetailsCommand => _clickHereForDetailsCommand ?? (_clickHereForDetailsCommand = new SimpleCommand(
            p => Get<IWindowPopupService>().ShowDialog(new ListFreeFormConnectionsViewModel(_toolAssembly.ToolTreeRootItem))));

        /// <summary>
        /// The assembly's notes; a changed text is stored in the background.
        /// </summary>
        public string Description
        {
            get => _toolAssembly?.Info.Description;
            set
            {
                // No assembly, or unchanged notes, means nothing is saved.
                if (_toolAssembly == null || value == _toolAssembly.Info.Description)
                {
                    return;
                }

                var assembly = _toolAssembly;
                // The title is passed through unchanged, so only the notes change.
                ExecuteAsync(() => GetUser().UpdateToolAssembly(assembly, new ToolAssemblyInfoExtended(assembly.Info.Title, value, assembly.Info.Id)),
                    () => RaisePropertyChanged(() => Description));
            }
        }

        /// <summary>Tool items in tree order, then the group of additional items.</summary>
        public ObservableCollection<AssemblyNodeViewModel> AssemblyToolItems => _assemblyToolItems;

        /// <summary>Projection length data of the tool items, keyed by the assembly item id.</summary>
        public Dictionary<long, IToolExtensionInfo> ExtensionInfos => _extensionInfos;

        public ObservableCollection<ResultMessageViewModel> ErrorAndWarningMessages => _errorAndWarningMessages;

        public AssemblyNodeViewModel SelectedNode
        {
            get => _selectedNode;
            set
            {
                // The dependent properties and command states are refreshed only on a real change.
                if (SetProperty(ref _selectedNode, value, () => SelectedNode))
                {
                    RaisePropertyChanged(() => SelectedToolItem);
                    RaisePropertyChanged(() => SelectedItemName);
                    // Every row command reads the selection in its CanExecute.
                    RaiseCommandsCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Null when the selected row is not a tool item, for example a misc item or a group row.
        /// </summary>
        public IToolItem SelectedToolItem => (_selectedNode as AssemblyToolItemViewModel)?.ToolItem;

        public string SelectedItemName => _selectedNode?.Name;

        public bool ShowPartLegend
        {
            get => _showPartLegend;
            set => SetProperty(ref _showPartLegend, value, () => ShowPartLegend);
        }

        /// <summary>
        /// For example, when the assembly's brands define no catalog number header,
        /// Resource.Designation is shown.
        /// </summary>
        public string CatalogNumberHeader => _brandHeaders?.GetValueOrDefault(nameof(ToolProductInfoExt.CatalogNumber), null) ?? Resource.Designation;

        public string GradeHeader => _brandHeaders?.GetValueOrDefault(nameof(ToolProductInfoExt.Grade), null) ?? Resource.GradeOrCoating;

        public string OrderNumberHeader => _brandHeaders?.GetValueOrDefault(nameof(ToolProductInfoExt.OrderNumber), null) ?? Resource.PartNumber;

        public string DescriptionHeader => _brandHeaders?.GetValueOrDefault(nameof(ToolProductInfoExt.Description), null) ?? Resource.Description;

        /// <summary>
        /// Follows the selected brand, not the brands of the assembly.
        /// </summary>
        public bool IsGradeColumnVisible => ClientBranding.Instance.SelectedBrand.ShowGradeColumnInToolConfigurator;

        public bool IsBrandColumnVisible => GetApplicationConfiguration().AppIdentity.PrivateLabel.IsMcApp();

        public GraphicsViewModel GraphicsViewModel { get; }

        public bool IsGraphicViewExpanded
        {
            get => _isGraphicViewExpanded;
            set
            {
                // The model is shown or hidden only when the expanded state really changes.
                if (SetProperty(ref _isGraphicViewExpanded, value, () => IsGraphicViewExpanded))
                {
                    if (value)
                    {
                        GraphicsViewModel.ShowModel();
                    }
                    else
                    {
                        GraphicsViewModel.HideModel();
                    }
                }
            }
        }

        // Made on first use: the activity's inventory actions are set only after the controllers are built.
        private MyWorkshopFilterViewModel _myWorkshopFilterViewModel;
        public MyWorkshopFilterViewModel MyWorkshopFilterViewModel => _myWorkshopFilterViewModel ??= new MyWorkshopFilterViewModel(_activity);

        public bool IsSendCopyToVisible => GetApplicationConfiguration().EnableSendCopyTo;

        /// <summary>
        /// True when at least one tool item row's product supports the adapter advisor;
        /// LoadAssembly announces it after each load.
        /// </summary>
        public bool IsMachineAdapterAdvisorVisible => _assemblyToolItems.OfType<AssemblyToolItemViewModel>()
            .Any(t => t.ToolItem.Info.ProductInfo?.SupportsMachineAdapterAdvisor == true);

        /// <summary>
        /// A new assembly offers the "Add to" menu; an assembly opened for editing offers the
        /// button that returns it to its job or library instead.
        /// </summary>
        public bool IsAddToolToVisible => _toolAssembly != null && !_toolAssembly.IsInEditMode;

        public ImageSource ToolPackageActionButtonImage
        {
            get
            {
                // The library type only matters while the current job is a MyToolJob; otherwise
                // null falls to the default. For example, a MyToolJob with a workholding target
                // gives the workholdings icon, and any other job gives the briefcase.
                switch (GetCurrentJob() is MyToolJob ? _toolAssembly?.Info.TargetLibraryType : null)
                {
                    case ToolLibraryType.ToolLibrary:
                        return StaticImageResource.ReturnToMyToolsIcon;
                    case ToolLibraryType.Workholding:
                        return StaticImageResource.ReturnToMyWorkholdingsIcon;
                    default:
                        return StaticImageResource.BriefcaseReturn;
                }
            }
        }

        public string ToolPackageActionButtonText
        {
            get
            {
                // Chooses text the same way as the icon above, so the two always match.
                switch (GetCurrentJob() is MyToolJob ? _toolAssembly?.Info.TargetLibraryType : null)
                {
                    case ToolLibraryType.ToolLibrary:
                        return Resource.ReturnToMyTools;
                    case ToolLibraryType.Workholding:
                        return Resource.ReturnToMyWorkholdings;
                    default:
                        return Resource.ReturnToJob;
                }
            }
        }

        /// <summary>Targets the assembly can be added to; rebuilt on every read.</summary>
        public List<MenuItemViewModel> MenuItems
        {
            get
            {
                // Points the copy view model at the current assembly on every read, because one
                // instance serves every assembly.
                _copyToolToViewModel.AssembliesToCopy = new List<IToolAssembly> { _toolAssembly };
                return _menuItems = _copyToolToViewModel.MenuItems;
            }
        }

        /// <summary>
        /// A selected row or any available model of the assembly is enough to offer a download.
        /// </summary>
        public bool CanDownloadModel => _selectedNode != null || (_toolAssembly?.IsAnyModelAvailable ?? false);

        /// <summary>Completes when the projection length dialog opened last is closed.</summary>
        public Task EditProjectionLengthCloseTask { get; private set; }

        #endregion

        #region Commands

        /// <summary>Set by the owner; shows the cutting data of the assembly.</summary>
        public SimpleCommand ShowFeedSpeedsCommand { get; set; }

        /// <summary>
        /// Deletion covers deletable tool items and misc items alike; see CanDeleteTool.
        /// </summary>
        public SimpleCommand DeleteToolCommand => _deleteToolCommand ?? (_deleteToolCommand = new SimpleCommand(DeleteTool, CanDeleteTool));

        /// <summary>
        /// Enabled only for a selected tool item whose info is editable.
        /// </summary>
        public SimpleCommand EditToolCommand => _editToolCommand ?? (_editToolCommand = new SimpleCommand(p => EditToolItemAsync_(p),
            p => SelectedToolItem?.Info.IsEditable == true));

        public SimpleCommand DetailsToolCommand => _detailsToolCommand ?? (_detailsToolCommand = new SimpleCommand(p => DetailsToolItemPublic(),
            p => SelectedToolItem != null));

        /// <summary>Picks an item to put between the selected tool and its machine side neighbour.</summary>
        public SimpleCommand InsertAboveCommand => _insertAboveCommand ?? (_insertAboveCommand = new SimpleCommand(InsertAbove,
            p => SelectedToolItem?.MachineSideToolItemNeighbor != null && !(_toolAssembly?.Info.IsRestricted ?? true)));

        /// <summary>
        /// False before the load, when the projection data is null, and afterwards true only if at
        /// least one item supports a tool extension.
        /// </summary>
        public SimpleCommand EditProjectionLengthCommand => _editProjectionLengthCommand ?? (_editProjectionLengthCommand = new SimpleCommand(EditProjectionLength,
            p => _extensionInfos != null && _extensionInfos.Values.Any(x => x.IsToolExtensionSupported)));

        /// <summary>Opens the catalog on this assembly so the picked items are added to it.</summary>
        public SimpleCommand AddMiscellaneousItemsCommand => _addMiscellaneousItemsCommand ?? (_addMiscellaneousItemsCommand = new SimpleCommand(
            p => ExecuteAsync(() => { }, () => GetDispatcherContext().BeginInvoke(() => _toolAssembly.StartBuildingNew(ClientBranding.Instance.SelectedBrand.Brand))),
            p => _toolAssembly != null && !_toolAssembly.Info.IsRestricted));

        /// <summary>
        /// Send and export are both closed to restricted assemblies.
        /// </summary>
        public SimpleCommand SendCopyToCommand => _sendCopyToCommand ?? (_sendCopyToCommand = new SimpleCommand(SendCopyTo,
            p => _toolAssembly != null && !_toolAssembly.Info.IsRestricted));

        public SimpleCommand ExportAssemblyCommand => _exportAssemblyCommand ?? (_exportAssemblyCommand = new SimpleCommand(ExportAssembly,
            p => _toolAssembly != null && !_toolAssembly.Info.IsRestricted));

        /// <summary>Starts the machine adapter advisor on the assembly given as parameter.</summary>
        public SimpleCommand MachineAdapterAdvisorCommand => _machineAdapterAdvisorCommand ?? (_machineAdapterAdvisorCommand = new SimpleCommand(
            p => ((IToolAssembly)p).StartAdapterAdvisor(new AdapterAdvisorPropertiesSourceInfo(ClientBranding.Instance.SelectedBrand.Brand, Resource.MachineAdapterAdvisor)),
            p => p is IToolAssembly && IsMachineAdapterAdvisorVisible));

        /// <summary>
        /// Has no CanExecute, so it is always enabled.
        /// </summary>
        public SimpleCommand AddToolAssemblyToJobCommand => _addToolAssemblyToJobCommand ?? (_addToolAssemblyToJobCommand = new SimpleCommand(p => AddToolToJobAsync()));

        #endregion

        #region Public methods

        /// <summary>
        /// Shows the assembly: rows, messages and projection length data are read in the
        /// background; ExecuteAsyncTask tells when they are there.
        /// </summary>
        public void Initialize(IToolAssembly assembly)
        {
            _toolAssembly = assembly;
            // Set directly instead of through SelectedNode, so no notifications fire here; the
            // command states are refreshed when LoadAssembly finishes.
            _selectedNode = null;
            // Cleared so the projection length command stays disabled until the new data arrives.
            _extensionInfos = null;
            GraphicsViewModel.Initialize(assembly);
            RaisePropertyChanged(() => ToolAssembly);
            RaisePropertyChanged(() => ToolAssemblyTitle);
            RaisePropertyChanged(() => Description);
            // Rows, messages and headers follow later from the background load.
            LoadAssembly();
        }

        public override void Enter(object obj = null)
        {
            // These depend on the current job, which may have changed since the last visit, so
            // they are announced on every entry.
            RaisePropertyChanged(() => IsAddToolToVisible);
            RaisePropertyChanged(() => ToolPackageActionButtonText);
            RaisePropertyChanged(() => ToolPackageActionButtonImage);
        }

        public override void Leave()
        {
            GraphicsViewModel.Leave();
        }

        public void DetailsToolItemPublic()
        {
            // Taken before the background work so a later change of selection does not affect it.
            var toolItem = SelectedToolItem;
            if (toolItem == null)
            {
                return;
            }

            var info = toolItem.Info;
            // Replaces the inherited token source, which LoadAssembly and AddToolToJobAsync also
            // replace.
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    // The catalogs of the brand are needed before the details can be shown.
                    GetProvider<IToolsTreeDataProvider>().LoadBrandCatalogs(new List<Brand> { info.Brand }, true);
                    // The result is not used; it only lets the completion run.
                    return true;
                },
                (tok, result) => GetDispatcherContext().BeginInvoke(() =>
                    _activity.SearchActions.DisplayToolItemDetails(new BrandedNodeId(info.ObjectId, info.Brand),
                        new BrandedNodeId(info.ParentNodeId, info.Brand), info.IsCustomTool, null, toolItem)),
                Resource.LoadingData);
        }

        /// <summary>Goes back into the catalog to change the selected tool item.</summary>
        public Task EditToolItemAsync_(object obj)
        {
            // Captured now, because the edit runs in the background.
            var toolItem = SelectedToolItem;
            return ExecuteAsync(() => _toolAssembly.EditToolItem(toolItem));
        }

        /// <summary>
        /// Stores the assembly in the current job (once) and returns to the assemblies of the job;
        /// a tool of a library (its own MyToolJob) returns to that library.
        /// </summary>
        public Task AddToolToJobAsync()
        {
            // Captured, because the background step may swap it for the job's own copy.
            var assembly = _toolAssembly;
            // A tool from a library lives in its own MyToolJob: the current job is cleared and the
            // library opens on the assembly, with no background work.
            if (GetCurrentJob() is MyToolJob)
            {
                GetUser().MakeCurrentJobNull();
                if (assembly.Info.TargetLibraryType == ToolLibraryType.Workholding)
                    _activity.MyShopActions.StartMyWorkholdings(assembly.Info.Id);
                else
                    _activity.MyShopActions.StartMyTools(assembly.Info.Id, true);
                return Task.CompletedTask;
            }
            _cancellationTokenSource = new CancellationTokenSource();
            return ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    var job = GetCurrentJob();
                    // The assembly is added only once; AddToolAssembly returns the job's assembly,
                    // whose id the editing step then uses.
                    if (!job.JobAssemblies.Contains(assembly))
                    {
                        assembly = job.AddToolAssembly(assembly.Info);
                    }

                    // Adding is done, so the pending flag is cleared before the editor is opened.
                    _activity.AssemblyActions.IsAssemblyPendingToAddToJob = false;
                    return job;
                },
                (tok, job) => GetDispatcherContext().BeginInvoke(() => job.StartEditingAssemblies(assembly.Info.TargetLibraryType, assembly.Info.Id)),
                Resource.LoadingData);
        }

        /// <summary>
        /// Reloads the 3D view after the assembly changed; openViewer also expands it.
        /// </summary>
        public void UpdateGraphicsViewModel(bool openViewer)
        {
            // Runs on the dispatcher, so it can be called from background completions such as the
            // one in DeleteTool.
            GetDispatcherContext().BeginInvoke(() =>
            {
                // Reloads the model; expanding the view happens only when openViewer is true.
                GraphicsViewModel.ShowModel(true);
                if (openViewer)
                {
                    IsGraphicViewExpanded = true;
                }
            });
        }

        public void Download3DAssembly(FileMenuItem fileMenuItem)
        {
            _fileDownloadViewModel.Download3DAssembly(_toolAssembly, fileMenuItem);
        }

        public void DownloadItemFile(FileMenuItem fileMenuItem)
        {
            // Taken as a snapshot; without a selected row there is nothing to download.
            var node = _selectedNode;
            if (node == null)
            {
                return;
            }

            // A row without a brand uses the default brand, and rows that are not tool items pass
            // object id 0.
            _fileDownloadViewModel.DownloadItemFile(node.Name, fileMenuItem, DocumentRequester.ClientAppGeneral,
                node.Brand ?? ClientBranding.Instance.DefaultBrand, SelectedToolItem?.Info.ObjectId ?? 0);
        }

        #endregion

        #region Private methods

        private void LoadAssembly()
        {
            // Captured so the background step works on the assembly shown when the load began.
            var assembly = _toolAssembly;
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    // Rows are built in the user's preferred unit.
                    var unit = GetUser().Preferences.BaseUnit;
                    // The info as the items now make it: brands and the feeds-and-speeds calculation.
                    assembly.Info.UpdateAssemblyInfo(GetProvider<IToolsTreeDataProvider>().GetToolAssemblyInfo(assembly));
                    var rows = new List<AssemblyNodeViewModel>();
                    // The walk starts at the tree root and follows only the first workpiece-side
                    // neighbour, so the rows form one chain, root first; for example, a chain of
                    // three connected items gives three rows in that order.
                    for (var toolItem = assembly.GetToolTreeRoot(true); toolItem != null; toolItem = toolItem.WorkpieceSideToolItemNeighbors?.FirstOrDefault())
                    {
                        rows.Add(AssemblyHelper.CreateAssemblyToolItemViewModel(_context, assembly, toolItem, unit, null, ItemOriginType.Search));
                    }
                    // The groups of items that can be added to it (inserts for a body's pockets ...).
                    rows.AddRange(assembly.RelatedItems.Select(group => new AddRelatedItemViewModel(assembly, group, ItemOriginType.Search)));

                    // The misc group row is added only when misc items exist, and it takes the
                    // assembly's first brand.
                    var miscItems = assembly.GetMiscItems();
                    if (miscItems != null && miscItems.Any())
                    {
                        rows.Add(AssemblyHelper.CreateMiscToolsGroupViewModel(_context, assembly, miscItems, null, null, ItemOriginType.Search, assembly.Info.Brands[0]));
                    }

                    var messages = new List<ResultMessageViewModel>();
                    // Each warning is independent, so an assembly can show both messages.
                    if (assembly.HasObsoleteTools)
                    {
                        messages.Add(new ResultMessageViewModel(AppMessageType.Warning, Resource.ToolItemObsolete));
                    }

                    if (assembly.IsModelComponentMissing)
                    {
                        messages.Add(new ResultMessageViewModel(AppMessageType.Warning, Resource.ComponentMissing));
                    }

                    // Written from the background step; the view learns of it through the
                    // ExtensionInfos notification on the dispatcher.
                    _extensionInfos = assembly.GetToolItemsExtensionInfo();
                    _brandHeaders = ClientBranding.Instance.GetHeaderForBrands(assembly.Info.Brands, new List<string>
                    {
                        nameof(ToolProductInfoExt.CatalogNumber),
                        nameof(ToolProductInfoExt.Grade),
                        nameof(ToolProductInfoExt.OrderNumber),
                        nameof(ToolProductInfoExt.Description)
                    });
                    // The rows and messages go to the dispatcher step; the fields above were
                    // already set.
                    return new { rows, messages };
                },
                (tok, result) => GetDispatcherContext().Invoke(() =>
                {
                    // Row by row in place: the page rebuilds its spreadsheet on each change and selects a row of it, so a
                    // reload (after a delete) never shows it an emptied assembly.
                    for (var i = 0; i < result.rows.Count; i++)
                    {
                        if (i < _assemblyToolItems.Count)
                            _assemblyToolItems[i] = result.rows[i];
                        else
                            _assemblyToolItems.Add(result.rows[i]);
                    }
                    // Surplus rows are removed from the end. For example, with 5 old rows and 3
                    // new ones, the first three are replaced and the last two are removed.
                    while (_assemblyToolItems.Count > result.rows.Count)
                    {
                        _assemblyToolItems.RemoveAt(_assemblyToolItems.Count - 1);
                    }

                    _errorAndWarningMessages = new ObservableCollection<ResultMessageViewModel>(result.messages);
                    RaisePropertyChanged(() => ErrorAndWarningMessages);
                    RaisePropertyChanged(() => ExtensionInfos);
                    RaisePropertyChanged(() => CatalogNumberHeader);
                    RaisePropertyChanged(() => GradeHeader);
                    RaisePropertyChanged(() => OrderNumberHeader);
                    RaisePropertyChanged(() => DescriptionHeader);
                    RaisePropertyChanged(() => IsMachineAdapterAdvisorVisible);
                    // Command states are refreshed once the new rows and extension data are in
                    // place.
                    RaiseCommandsCanExecuteChanged();
                }),
                Resource.LoadingData);
        }

        private void RaiseCommandsCanExecuteChanged()
        {
            // Covers the commands whose CanExecute depends on the selection or on the extension
            // data.
            DeleteToolCommand.RaiseCanExecuteChanged();
            EditToolCommand.RaiseCanExecuteChanged();
            DetailsToolCommand.RaiseCanExecuteChanged();
            InsertAboveCommand.RaiseCanExecuteChanged();
            EditProjectionLengthCommand.RaiseCanExecuteChanged();
        }

        private bool CanDeleteTool(object obj)
        {
            // A tool item counts only when its info allows deletion; a misc item row counts
            // always.
            return SelectedToolItem?.Info.IsDeletable == true || _selectedNode is AssemblyMiscItemViewModel;
        }

        private void DeleteTool(object obj)
        {
            var toolItem = SelectedToolItem;
            var miscItem = _selectedNode as AssemblyMiscItemViewModel;
            // Nothing happens without a deletable row or when the user declines the confirmation.
            if ((toolItem == null && miscItem == null) ||
                !MessageHelper.ConfirmUserRequest(Resource.DeleteItemFromToolAssemblyWarning, Resource.Delete))
            {
                return;
            }

            // The delete runs in the background; on the dispatcher afterwards the selection is
            // cleared, the rows are reloaded and the 3D model is refreshed without being expanded.
            ExecuteAsync(() =>
            {
                if (toolItem != null)
                {
                    _toolAssembly.DeleteToolItem(toolItem.Info);
                }
                else
                {
                    _toolAssembly.DeleteMiscItem(miscItem.ItemInfo);
                }
            }, () => GetDispatcherContext().BeginInvoke(() =>
            {
                // Cleared first, because the deleted row will be gone after the reload.
                SelectedNode = null;
                LoadAssembly();
                UpdateGraphicsViewModel(false);
            }));
        }

        private void InsertAbove(object obj)
        {
            var toolItem = SelectedToolItem;
            // Only the first insertable group between the machine-side neighbour and the selected
            // item is used; when there is none, nothing happens.
            var group = _toolAssembly.GetConnectableItemsInformationForInsertingGroups(toolItem.MachineSideToolItemNeighbor, toolItem)?.FirstOrDefault();
            if (group != null)
            {
                _toolAssembly.StartPickingRelatedToolItem(group, group.Filters, group.Brand);
            }
        }

        private void EditProjectionLength(object obj)
        {
            var editViewModel = new EditProjectionLengthViewModel(_context);
            // Reset before the task is read, so EditProjectionLengthCloseTask belongs to this
            // dialog.
            editViewModel.ResetClosePopupWindowTaskCompletionSource();
            EditProjectionLengthCloseTask = editViewModel.ClosePopupWindowTaskCompletionSource.Task;
            // Passes this page to the editor before the dialog is shown.
            editViewModel.Initialize(this);
            Get<IWindowPopupService>().ShowDialog(new EditToolItemPropertyViewModel(editViewModel));
        }

        private void SendCopyTo(object obj)
        {
            // The send view is taken from the composition container for each send.
            var view = ApplicationObjectsProvider.Instance.Get<CompositionContainer>().GetExportedValue<ISendEntityView>();
            new SendEntityViewModel(_context, view, SendAssembly, _toolAssembly, Resource.SendCopyTo, false, true).ShowWindow();
        }

        private ISendOperationResults SendAssembly(List<string> emailAddresses, string emailMessage, bool includeJobThread, object entityToSend)
        {
            // Sends one assembly id with an empty second id list, and always in metric units.
            var assembly = (IToolAssembly)entityToSend;
            var results = GetUser().CreateAndSendJob(emailAddresses, emailMessage, new List<long> { assembly.Info.Id }, new List<long>(), null, null, Units.Metric);
            return DataHelpers.ConvertToOperationResults(results);
        }

        private void ExportAssembly(object obj)
        {
            // The export works on a list that holds only this assembly.
            var controller = new ExportToolAssembliesController(_context, new List<IToolAssembly> { _toolAssembly }, ToolAssemblyActivityType.ExportToolAssembly);
            ShowDialog(controller.ContainerViewModel);
        }

        #endregion
    }
}
