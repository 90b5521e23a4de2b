/*
 * Base view model for lists of tool or workholding assemblies, where each assembly row holds tool
 * rows, an optional misc-items group and spare parts. FetchToolItemsCore turns IToolAssembly
 * objects into these row trees. The selection in SelectedItems drives the lazily created commands,
 * which edit, rename, copy, send, export, check availability, add to cart and show details. Slow
 * work runs through ExecuteAsync with a fresh CancellationTokenSource, and view changes go back
 * through the dispatcher context. The runtime subclass decides the item origin, the copy-to helper
 * and the export activity type. Part-number edits raised by item rows go through
 * HandleItemPartNumberModified to the inventory service first, and only on success update every
 * matching row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.ObjectBuilder2;
using MiviNor.Common.Core;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Availability;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Dialogs;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.Views;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Data.ProductTree;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.ProductTree;
using System.Threading.Tasks;
using System.Threading;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Common.ClientLocalizableResources;
using System.ComponentModel.Composition.Hosting;
using MiviNor.Client.Infrastructure.Controllers.Export;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
	/// <summary>
	/// Several virtual members are empty or return fixed values here: DeleteAssembly,
	/// OnMoveAssemblyUp/Down, HandleToolCopiedEvent, PerformAddOrCopyOperation and
	/// AfterAddOrCopyOperation. Concrete list view models override them.
	/// </summary>
	public abstract class AssemblyListBaseViewModel : ActivityViewModel, IKeyboardCommandsProvider, IAssemblage,
		ISelectableItems<AssemblyNodeViewModel>, IDataTransfer, IAddToolToJobAction, ISendCopyTo
	{
		#region Protected Fields

		/// <summary>
		/// Reset to false at the start of each fetch and set to true when any tool or misc spare
		/// part has IsIncluded == false. The field is written directly, so ShowPartLegend is raised
		/// by hand after the fetch.
		/// </summary>
		protected bool _showPartLegend;
		protected ToolLibraryType _toolLibraryType;
		protected List<MenuItemViewModel> _menuItems;
		/// <summary>
		/// Each async operation in this class replaces this source, so it always refers to the most
		/// recently started operation.
		/// </summary>
		protected CancellationTokenSource _cancellationTokenSource;
		/// <summary>
		/// Filled by subclasses. It can be null, which is why CanMoveAssemblyUpOrDown checks for
		/// null and the expand-all setter uses a null-conditional call.
		/// </summary>
		protected ObservableCollection<AssemblyViewModel> _assembliesCollection;
		protected readonly IContext _context;
		protected readonly IActivity _activity;
		protected readonly IInventoryService _inventoryService;
		protected readonly OrderManagementHelper _orderManagementHelper;
		protected readonly IAddItemToOrderViewModel _addItemToOrderViewModel;
		protected readonly ObjectFileDownloadViewModel _fileDownloadViewModel;
		/// <summary>
		/// Fixed at construction and copied onto every tool row, misc group, misc item and spare
		/// part built during a fetch.
		/// </summary>
		protected readonly bool _showCheckBoxAtChildren;
		/// <summary>
		/// Set only when the instance is a ToolLibraryViewModel or an AssemblySummaryViewModel; it
		/// stays null for any other subclass.
		/// </summary>
		protected readonly ICopyToolToViewModel _copyToolToViewModel;
		/// <summary>
		/// Cache for IsExpandedAllRows; its getter overwrites it with a fresh computation on every
		/// read.
		/// </summary>
		protected bool _isExpandedAllRows;

		#endregion

		#region Private Fields

		/// <summary>
		/// The header fields stay null until RefreshColumnsHeaders runs; while null, each header
		/// property returns a default resource string.
		/// </summary>
		private string _gradeHeader;
		private string _descriptionHeader;
		private string _orderNumberHeader;
		private string _catalogNumberHeader;
		private string _exportAssemblyButtonToolTip;

		/// <summary>
		/// The command fields are created on first access of their property and reused after that.
		/// </summary>
		private ICommand _copyToolToCommand;
		private ICommand _deleteAssemblyCommand;
		private ICommand _renameAssemblyCommand;
		private ICommand _exportAssemblyCommand;

		private ICommand _moveAssemblyUpCommand;
		private ICommand _moveAssemblyDownCommand;
		private SimpleCommand _sendCopyToCommand;
		private SimpleCommand _checkAvailabilityCommand;
		private SimpleCommand _detailsToolCommand;
		private SimpleCommand _addItemToCartCommand;
		private SimpleCommand _editAssemblyCommand;
		private SimpleCommand _applyDefaultActionCommand;

		#endregion

		#region Public Properties

		public ObservableCollection<AssemblyViewModel> AssembliesCollection => _assembliesCollection;

		public string OrderNumberHeader
		{
			// The null check lets a view bind before any brand-specific headers have been
			// computed.
			get => _orderNumberHeader == null ? Resource.PartNumber : _orderNumberHeader;
			set => SetProperty(ref _orderNumberHeader, value, () => OrderNumberHeader);
		}

		public string CatalogNumberHeader
		{
			get => _catalogNumberHeader == null ? Resource.Designation : _catalogNumberHeader;
			set => SetProperty(ref _catalogNumberHeader, value, () => CatalogNumberHeader);
		}

		public string GradeHeader
		{
			get => _gradeHeader == null ? Resource.GradeOrCoating : _gradeHeader;
			set => SetProperty(ref _gradeHeader, value, () => GradeHeader);
		}

		public string DescriptionHeader
		{
			get => _descriptionHeader == null ? Resource.Description : _descriptionHeader;
			set => SetProperty(ref _descriptionHeader, value, () => DescriptionHeader);
		}

		/// <summary>
		/// Evaluated on every read from the application configuration; no value is cached.
		/// </summary>
		public bool IsBrandColumnVisible => _context.Get<IApplicationConfiguration>().AppIdentity.PrivateLabel.IsMcApp();

		/// <summary>
		/// Override in concrete view models to have even more customizable behavior.
		/// </summary>
		public virtual bool IsItemsSourceEmpty => !IsBusy && !_assembliesCollection.AnyOpt();

		public virtual bool IsExpandedAllRows
		{
			get
			{
				// The getter recomputes from the rows, so a single row collapsing changes what it
				// returns. AssemblyRowExpandStateChangedHandler raises the property so the view
				// reads it again.
				_isExpandedAllRows = AreAllAssemblyRowsExpanded();

				return _isExpandedAllRows;
			}
			set
			{
				if (SetProperty(ref _isExpandedAllRows, value, () => IsExpandedAllRows))
				{
					// The job update runs on a background task, and any exception from it is
					// caught there. The row updates below therefore run right away on the calling
					// thread and do not wait for the task.
					Task.Factory.StartNew(() =>
					{
						try
						{
							var currentJob = _context.GetCurrentJob();

							if (currentJob != null)
							{
								// The second argument is the inverse of value. For example, value
								// = true (expand all) passes false, and value = false passes true.
								currentJob.ExpandCollapseAllToolAssemblies(currentJob.Info.Id, !value);
							}
						}
						catch (Exception)
						{
						}
					});

					// Rows are updated even when there is no current job, so the view reflects the
					// new state in either case.
					AssembliesCollection?.ForEach(x => { x.UpdateExpandState(value); });

					// Every library type other than ToolsLibrary is reported as the workholding
					// section.
					AnalyticsActivityName toolLibrarySection = _toolLibraryType == ToolLibraryType.ToolsLibrary ?
						AnalyticsActivityName.ToolsLibrary : AnalyticsActivityName.WorkholdingLibrary;

					AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(value ? AnalyticsActivityName.ShowAllAssemblyRows :
						AnalyticsActivityName.HideAllAssemblyRows, toolLibrarySection);
				}
			}
		}

		/// <summary>
		/// The runtime type is checked in order: summary, then tools library, then workholdings.
		/// Any other subclass counts as Search.
		/// </summary>
		public ItemOriginType ItemOriginType
		{
			get
			{
				if (this is AssemblySummaryViewModel)
				{
					return ItemOriginType.Job;
				}

				if (this is MyToolsLibraryViewModel)
				{
					return ItemOriginType.ToolsLibrary;
				}

				if (this is MyWorkholdingsViewModel)
				{
					return ItemOriginType.WorkholdingsLibrary;
				}

				return ItemOriginType.Search;
			}
		}

		public List<MenuItemViewModel> MenuItems
		{
			get => _menuItems;
			protected set => SetProperty(ref _menuItems, value, () => MenuItems);
		}

		/// <summary>
		/// Executing this command builds the copy-target menu; the actual copy happens when a menu
		/// item is chosen.
		/// </summary>
		public ICommand CopyToolToCommand => _copyToolToCommand ??
			(_copyToolToCommand = new SimpleCommand(InitCopyToolToMenuItems, CanCopyToolTo));

		public string ExportAssemblyButtonToolTip
		{
			get => _exportAssemblyButtonToolTip;
			set => SetProperty(ref _exportAssemblyButtonToolTip, value);
		}

		public ICommand DeleteAssemblyCommand => _deleteAssemblyCommand ?? (_deleteAssemblyCommand = new SimpleCommand(DeleteAssembly, CanDeleteAssembly));

		public ICommand MoveAssemblyUpCommand => _moveAssemblyUpCommand ?? (_moveAssemblyUpCommand = new SimpleCommand(OnMoveAssemblyUp, CanMoveAssemblyUpOrDown));

		public ICommand MoveAssemblyDownCommand => _moveAssemblyDownCommand ?? (_moveAssemblyDownCommand = new SimpleCommand(OnMoveAssemblyDown, CanMoveAssemblyUpOrDown));

		public ICommand RenameAssemblyCommand => _renameAssemblyCommand ?? (_renameAssemblyCommand = new SimpleCommand(RenameAssembly, CanRenameAssembly));

		public SimpleCommand SendCopyToCommand => _sendCopyToCommand ?? (_sendCopyToCommand = new SimpleCommand(SendCopyTo, CanSendCopyTo));

		public SimpleCommand CheckAvailabilityCommand => _checkAvailabilityCommand ?? (_checkAvailabilityCommand = new SimpleCommand(OnCheckAvailability, CanCheckAvailability));

		public ICommand ExportAssemblyCommand => _exportAssemblyCommand ?? (_exportAssemblyCommand = new SimpleCommand(ExportAssemblies, CanExportAssembly));

		public SimpleCommand DetailsToolCommand => _detailsToolCommand ?? (_detailsToolCommand = new SimpleCommand(OnDetailsTool, CanDetailsTool));

		public SimpleCommand AddItemToCartCommand => _addItemToCartCommand ?? (_addItemToCartCommand = new SimpleCommand(InitAddItemToCartMenuItems, CanAddItemToCart));

		public SimpleCommand EditAssemblyCommand => _editAssemblyCommand ?? (_editAssemblyCommand = new SimpleCommand(EditAssembly, CanEditAssembly));

		/// <summary>
		/// Double click on a row: opens the selected assembly, or else shows the details of the
		/// selected item.
		/// </summary>
		public SimpleCommand ApplyDefaultActionCommand => _applyDefaultActionCommand ?? (_applyDefaultActionCommand = new SimpleCommand(
			p =>
			{
				// Editing wins over details. A single unrestricted assembly row opens for editing,
				// and a single tool or library item row shows its details.
				if (CanEditAssembly(p))
				{
					EditAssembly(p);
				}
				else if (CanDetailsTool(p))
				{
					OnDetailsTool(p);
				}
			},
			p => CanEditAssembly(p) || CanDetailsTool(p)));

		/// <summary>
		/// A model can be downloaded for one selected row; an assembly row needs a model of its own.
		/// </summary>
		public bool CanDownloadModel => SelectedNodes.Count == 1 &&
			(!(SelectedNodes[0] is AssemblyViewModel assemblyRow) || assemblyRow.ToolAssembly.IsAnyModelAvailable);

		/// <summary>
		/// Does nothing unless SelectedAssembly yields exactly one assembly.
		/// </summary>
		public void Download3DAssembly(FileMenuItem fileMenuItem)
		{
			var assembly = SelectedAssembly;
			if (assembly != null)
			{
				_fileDownloadViewModel.Download3DAssembly(assembly, fileMenuItem);
			}
		}

		/// <summary>
		/// Only the first selected node is used, whatever the size of the selection.
		/// </summary>
		public void DownloadItemFile(FileMenuItem fileMenuItem)
		{
			var node = SelectedNodes.FirstOrDefault();
			if (node == null)
			{
				return;
			}

			// Job and workholdings origins get their own requester. ToolsLibrary and Search both
			// fall through to the my-tools requester.
			var requester = ItemOriginType == ItemOriginType.Job ? Enumerations.ReportMcud.DocumentRequester.ClientAppJob
				: ItemOriginType == ItemOriginType.WorkholdingsLibrary ? Enumerations.ReportMcud.DocumentRequester.ClientAppMyWorkholdings : Enumerations.ReportMcud.DocumentRequester.ClientAppMyTools;
			// Assembly tool rows take the id from their tool info and library items from their own
			// ObjectId; every other row kind, such as an assembly row, sends 0.
			long objectId = (node as AssemblyToolItemViewModel)?.ToolItem.Info.ObjectId ?? (node as ToolLibraryItemViewModel)?.ObjectId ?? 0;
			_fileDownloadViewModel.DownloadItemFile(node.Name, fileMenuItem, requester, node.Brand ?? ClientBranding.Instance.DefaultBrand, objectId);
		}

		/// <summary>
		/// Returns null whenever more than one item is selected, even if only one of them is an
		/// assembly. For example, one assembly row plus one of its tool rows gives a count of 2, so
		/// the result is null.
		/// </summary>
		public IToolAssembly SelectedAssembly
		{
			get
			{
				if (SelectedItems.Count > 1)
				{
					return null;
				}

				if (SelectedAssembliesRows.Count == 1)
				{
					var assemblyVm = SelectedAssembliesRows[0];

					return assemblyVm?.ToolAssembly;
				}
				return null;
			}
		}

		public ObservableCollection<AssemblyNodeViewModel> SelectedItems { get; set; }

		public ObservableCollection<AssemblyViewModel> SelectedAssembliesRows
		{
			// A new collection is built on each read. Changing it does not change SelectedItems.
			get { return new ObservableCollection<AssemblyViewModel>(SelectedItems.OfType<AssemblyViewModel>()); }
		}

		public virtual bool ShowPartLegend
		{
			get => _showPartLegend;
			set => SetProperty(ref _showPartLegend, value, () => ShowPartLegend);
		}

		/// <summary>
		/// A new list on each read; the keys match the cases handled in GetCommand.
		/// </summary>
		public List<Key> SupportedKeys => new List<Key> { Key.Delete, Key.F2 };

		public virtual bool AfterAddOrCopyOperation(object addOrCopyOrRetVal, IJob targetJob)
		{
			return true;
		}

		/// <summary>
		/// A null or empty input gives an empty list. Assemblies with IsActive null count as
		/// active. The active ones are ordered by Sequence and numbered from 1. Example: sequences
		/// 30, 10 and 20, with 20 inactive, give 10 index 1 and 30 index 2. Passing the same
		/// assembly instance twice makes ToDictionary throw ArgumentException.
		/// </summary>
		public IList<AssemblyViewModel> FetchToolItemsCore(IEnumerable<IToolAssembly> toolAssemblies)
		{
			if (!toolAssemblies.AnyOpt())
			{
				return new List<AssemblyViewModel>();
			}

			// Build temporary fetch dictionary to have expansion states preserved.
			Dictionary<IToolAssembly, TempToolAssemblyFetchInfo> assembliesToViewModelMap = toolAssemblies
				.Where(ta => !ta.Info.IsActive.HasValue || ta.Info.IsActive.Value)
				.OrderBy(ta => ta.Info.Sequence)
				.Select((ta, index) => new { ToolAssembly = ta, Index = index + 1 })
				.ToDictionary(assembly => assembly.ToolAssembly,
				assembly => new TempToolAssemblyFetchInfo()
				{
					AssemblyViewModel = new AssemblyViewModel(assembly.ToolAssembly, _context, ItemOriginType, assembly.Index),
					ToolItems = CreateFlattenedTreeViewOfAssembly(assembly.ToolAssembly.GetToolTreeRoot(true))
				});

			// Fills each AssemblyViewModel with child rows and recomputes the part legend.
			BuildViewModelsForToolItemsAndParts(assembliesToViewModelMap);

			return assembliesToViewModelMap.Values.Select(v => v.AssemblyViewModel).ToList();
		}

		/// <summary>
		/// Delete and F2 are the only mapped keys; any other key gets null.
		/// </summary>
		public ICommand GetCommand(Key key)
		{
			switch (key)
			{
				case Key.Delete:
					return DeleteAssemblyCommand;

				case Key.F2:
					return RenameAssemblyCommand;
			}

			return null;
		}

		public virtual object PerformAddOrCopyOperation(IJob targetJob)
		{
			return null;
		}

		/// <summary>
		/// The target is cleared before copying. If source and target are the same list, the result
		/// is empty.
		/// </summary>
		public void Transfer(System.Collections.IList source, System.Collections.IList target)
		{
			target.Clear();
			foreach (object o in source)
			{
				target.Add(o);
			}
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Order matters here. _orderManagementHelper must exist before AddItemToOrderViewModel is
		/// built from it. The copy-to helper is chosen by runtime subclass and then subscribed to
		/// ToolCopiedEvent.
		/// </summary>
		protected AssemblyListBaseViewModel(IContext context, IActivity activity, ToolLibraryType toolLibraryType,
			bool showCheckBoxAtChildren)
			: base(context)
		{
			_context = context;
			_activity = activity;
			_toolLibraryType = toolLibraryType;
			_showCheckBoxAtChildren = showCheckBoxAtChildren;
			// GetSession is called from the constructor, so the base class has to supply a session
			// at that point.
			_inventoryService = InventoryService.Create(GetSession());
			_orderManagementHelper = new OrderManagementHelper(_context, this);
			_fileDownloadViewModel = new ObjectFileDownloadViewModel(_context, _activity);
			_addItemToOrderViewModel = new AddItemToOrderViewModel(_context, _orderManagementHelper);

			SelectedItems = new ObservableCollection<AssemblyNodeViewModel>();

			if (this is ToolLibraryViewModel)
			{
				_copyToolToViewModel = new CopyToolToMyLibraryViewModel(_context, _activity, _toolLibraryType, this);
			}
			else if (this is AssemblySummaryViewModel)
			{
				_copyToolToViewModel = new CopyToolFromJobViewModel(_context, _activity, _toolLibraryType, this);
			}

			if (_copyToolToViewModel != null)
			{
				_copyToolToViewModel.ToolCopiedEvent += HandleToolCopiedEvent;
			}
		}

		/// <summary>
		/// Rows the item commands work on; the library's items view keeps its own selection.
		/// </summary>
		protected virtual IList<AssemblyNodeViewModel> SelectedNodes => SelectedItems;

		/// <summary>
		/// True only for exactly one selected node that is an assembly tool row or a library item
		/// row.
		/// </summary>
		protected virtual bool CanDetailsTool(object obj)
		{
			return SelectedNodes.Count == 1 && (SelectedNodes[0] is AssemblyToolItemViewModel || SelectedNodes[0] is ToolLibraryItemViewModel);
		}

		/// <summary>
		/// Assembly tool rows also pass their IToolItem along. Library items pass none, and a null
		/// IsCustomTool counts as false.
		/// </summary>
		protected virtual void OnDetailsTool(object obj)
		{
			switch (SelectedNodes.FirstOrDefault())
			{
				case AssemblyToolItemViewModel toolVm:
					var info = toolVm.ToolItem.Info;
					ShowToolDetails(new BrandedNodeId(info.ObjectId, info.Brand), new BrandedNodeId(info.ParentNodeId, info.Brand), info.IsCustomTool, toolVm.ToolItem);
					break;

				case ToolLibraryItemViewModel itemVm:
					var product = itemVm.ToolProductInfoExt;
					ShowToolDetails(new BrandedNodeId(itemVm.ObjectId, product.Brand), new BrandedNodeId(product.ParentNodeId, product.Brand), product.IsCustomTool == true);
					break;
			}
		}

		/// <summary>
		/// Assembly rows qualify whatever their cart visibility; other rows qualify only when their
		/// cart icon is visible.
		/// </summary>
		protected virtual bool CanAddItemToCart(object obj)
		{
			return SelectedNodes.Any(x => x.IsShoppingCartVisible || x is AssemblyViewModel);
		}

		/// <summary>
		/// Fills MenuItems with the orders the selected rows can be added to.
		/// </summary>
		protected void InitAddItemToCartMenuItems(object obj)
		{
			// The inputs are assigned before MenuItems is read. The backing field is then written
			// directly, bypassing the setter, so the change notification is raised by hand.
			_addItemToOrderViewModel.ItemOriginType = ItemOriginType;
			_addItemToOrderViewModel.ItemsToAdd = SelectedNodes.ToList();
			_menuItems = _addItemToOrderViewModel.MenuItems;
			RaisePropertyChanged(() => MenuItems);
		}

		protected virtual bool CanEditAssembly(object obj)
		{
			// SelectedAssembly is evaluated twice; each read rebuilds the filtered selection.
			return SelectedAssembly != null && !SelectedAssembly.Info.IsRestricted;
		}

		/// <summary>
		/// Makes the selected assembly the current one of its job and opens it for editing.
		/// </summary>
		protected virtual void EditAssembly(object obj)
		{
			// The assembly is captured in a local first, so the background step and the
			// continuation use it even if the selection changes meanwhile.
			var assembly = SelectedAssembly;
			if (assembly == null)
			{
				return;
			}

			_cancellationTokenSource = new CancellationTokenSource();
			ExecuteAsync(_cancellationTokenSource.Token,
				() =>
				{
					// On the background step, the user's current job is switched to the assembly's
					// owning job when it differs, and then the job's current assembly is set.
					var job = assembly.Info.JobOwner;
					if (GetCurrentJob() != job)
					{
						GetUser().CurrentJob = job;
					}

					job.CurrentToolAssembly = assembly;
					return true;
				},
				(tok, result) => GetDispatcherContext().BeginInvoke(() => _activity.AssemblyActions.EditToolAssemblyManually(assembly)),
				Resource.LoadingData);
		}

		protected virtual bool AreAllAssemblyRowsExpanded()
		{
			// False when there are no rows, so an empty list never shows as "all expanded".
			return AssembliesCollection.AnyOpt() && AssembliesCollection.All(x => x.IsExpanded);
		}

		protected void AssemblyRowExpandStateChangedHandler(object sender, EventArgs e)
		{
			RaisePropertyChanged(() => IsExpandedAllRows);
		}

		protected virtual bool CanCopyToolTo(object obj)
		{
			// Enabled when at least one selected assembly row is unrestricted. Restricted rows
			// alone keep it disabled.
			return SelectedAssembliesRows.Any(a => !a.ToolAssembly.Info.IsRestricted);
		}

		protected virtual bool CanDeleteAssembly(object obj)
		{
			// Subclasses override this to limit deletion; the base class always allows it.
			return true;
		}

		protected virtual bool CanRenameAssembly(object obj)
		{
			return true;
		}

		protected bool CanMoveAssemblyUpOrDown(object obj)
		{
			// Moving rows only makes sense with at least two rows.
			return _assembliesCollection != null && _assembliesCollection.Count > 1;
		}

		protected virtual bool CanCheckAvailability(object obj)
		{
			// Uses SelectedItems directly, unlike the details and cart checks, which go through
			// SelectedNodes.
			return SelectedItems.Count > 0;
		}

		protected virtual void OnCheckAvailability(object obj)
		{
			CheckAvailability(SelectedItems.ToList());
		}

		protected void CheckAvailability(List<AssemblyNodeViewModel> items)
		{
			// The source name is the current job's title for a summary, the library type name for
			// a library, and null for any other subclass.
			string sourceName = null;

			if (this is AssemblySummaryViewModel)
			{
				sourceName = _context.GetCurrentJob().Info.Title;
			}
			else if (this is ToolLibraryViewModel)
			{
				sourceName = _toolLibraryType.ToString();
			}

			var checkAvailabilityHelper = new CheckAvailabilityHelper(_context, this, sourceName);
			checkAvailabilityHelper.CheckAvailability(items);
		}

		protected virtual void DeleteAssembly(object obj)
		{
		}

		/// <summary>
		/// The inventory is updated first. If that fails, no row changes. On success, both the
		/// assembly tree and the library items view are updated.
		/// </summary>
		protected void HandleItemPartNumberModified(long objectId, string partNumber, Brand brand)
		{
			bool isSuccessful = _inventoryService.UpdateItemInInventory(objectId, partNumber, brand);

			if (!isSuccessful)
			{
				return;
			}

			UpdatePartNumbersForItems(objectId, partNumber);
			UpdatePartNumbersForItemsInItemsView(objectId, partNumber, brand);
		}

		/// <summary>
		/// Relies on _copyToolToViewModel, which the constructor sets only for library and summary
		/// subclasses.
		/// </summary>
		protected void InitCopyToolToMenuItems(object obj)
		{
			// Set the assemblies to be copied
			_copyToolToViewModel.AssembliesToCopy = SelectedAssembliesRows.Select(x => x.ToolAssembly).ToList();
			// Init the MenuItems property which is used to bind to the Menu in the CopyToolTo view
			_menuItems = _copyToolToViewModel.MenuItems;
			// Update the MenuItems property which make the view update the menu.
			RaisePropertyChanged(() => MenuItems);
		}

		protected void LockJobIfNeededAndStartEditingAssemblies(IJob targetJob, SelectedTarget selectedTarget)
		{
			// A null target does nothing; no async work is started.
			if (targetJob == null)
			{
				return;
			}

			_cancellationTokenSource = new CancellationTokenSource();

			ExecuteAsync(_cancellationTokenSource.Token,
				() =>
				{
					// Only a shared target job chosen as TargetJob is locked. A null IsShared
					// counts as not shared, and every other case continues without a lock.
					if (selectedTarget == SelectedTarget.TargetJob && targetJob.Info.IsShared == true)
					{
						// Lock job, if any other user are editing this target item the result will be unsuccessful
						var operationResult = _context.GetProvider<IWorkgroupDataProvider>().LockJob(targetJob.Info.Id);

						// Any result other than Successful shows the workgroup error and returns
						// false, so the continuation does nothing.
						if (operationResult.CollaborationOperationResult == CollaborationOperationResult.Successful)
						{
							return true;
						}

						_activity.JobActions.ShowWorkgroupResultError(operationResult);

						return false;
					}
					else
					{
						return true;
					}
				},
				(tok, result) =>
				{
					if (result)
					{
						_context.Get<IDispatcherContext>().BeginInvoke(() =>
						{
							// Runs on the dispatcher. The target job becomes current, then editing
							// starts for tool or workholding assemblies according to
							// _toolLibraryType. For any other type, only the current job changes.
							_context.GetUser().CurrentJob = targetJob;

							switch (_toolLibraryType)
							{
								case ToolLibraryType.ToolsLibrary:
									_context.GetUser().JobCollectionPointer.StartEditingJobToolAssemblies(targetJob);
									break;

								case ToolLibraryType.WorkholdingLibrary:
									_context.GetUser().JobCollectionPointer.StartEditingJobWorkholdingAssemblies(targetJob);
									break;
							}
						});
					}
				});
		}

		protected void RefreshColumnsHeaders()
		{
			// A ToolLibraryViewModel in items view takes brands from its own items; in tools view,
			// and for every other subclass, brands come from all assembly rows.
			var brands = this is ToolLibraryViewModel toolLibraryViewModel
				? toolLibraryViewModel.IsToolsView
					? AssembliesCollection.SelectMany(ta => ta.ToolAssembly.Info.Brands)
					: toolLibraryViewModel.MyItems.Select(mi => mi.ToolProductInfoExt.Brand)
				: AssembliesCollection.SelectMany(ta => ta.ToolAssembly.Info.Brands);

			// The keys are the ToolProductInfoExt property names that the brand header lookup maps
			// to column titles.
			var catalogColumnNames = new List<string>
			{
				nameof(ToolProductInfoExt.CatalogNumber),
				nameof(ToolProductInfoExt.Grade),
				nameof(ToolProductInfoExt.OrderNumber),
				nameof(ToolProductInfoExt.Description)
			};

			Dictionary<string, string> brandSpecificHeaders = ClientBranding.Instance.GetHeaderForBrands(brands, catalogColumnNames);

			// Each header falls back to its default resource when the lookup returns null or has
			// no entry for that key.
			CatalogNumberHeader = brandSpecificHeaders?.GetValueOrDefault(nameof(ToolProductInfoExt.CatalogNumber), null) ??
				Resource.Designation;

			GradeHeader = brandSpecificHeaders?.GetValueOrDefault(nameof(ToolProductInfoExt.Grade), null) ??
				Resource.GradeOrCoating;

			OrderNumberHeader = brandSpecificHeaders?.GetValueOrDefault(nameof(ToolProductInfoExt.OrderNumber), null) ??
				Resource.PartNumber;

			DescriptionHeader = brandSpecificHeaders?.GetValueOrDefault(nameof(ToolProductInfoExt.Description), null) ??
				Resource.Description;
		}

		protected virtual void RenameAssembly(object obj)
		{
			// Only the first selected assembly row is renamed; without one, nothing happens.
			var row = SelectedAssembliesRows.FirstOrDefault();
			if (row == null)
				return;

			var dialog = new RenameViewModel(Resource.Rename, Resource.AssemblyName, row.ToolAssembly.Info.Title);
			if (!dialog.ShowModal(this))
				return;

			var info = row.ToolAssembly.Info;
			// The new name is trimmed. Description and id are kept from the current info, and the
			// row label changes only after the update call returns, through a synchronous
			// dispatcher Invoke.
			var name = dialog.NewName.Trim();
			ExecuteAsync(() => GetUser().UpdateToolAssembly(row.ToolAssembly, new ToolAssemblyInfoExtended(name, info.Description, info.Id)),
				() => GetDispatcherContext().Invoke(() => row.Name = name));
		}

		protected virtual void OnMoveAssemblyUp(object obj)
		{
		}

		protected virtual void OnMoveAssemblyDown(object obj)
		{
		}

		protected virtual void HandleToolCopiedEvent(object sender, ICopiedToolResultInfo resultInfo)
		{
		}

		protected void ShowToolDetails(IBrandedNodeId childId, IBrandedNodeId parentNodeId, bool isForCustomTool, IToolItem toolItem = null,
			long? msObjectId = null)
		{
			// The background step loads catalogs for the child's brand before details are shown.
			// It always returns true, so the display step runs whenever the async call completes.
			_cancellationTokenSource = new CancellationTokenSource();

			ExecuteAsync(
			   _cancellationTokenSource.Token,
			   () =>
			   {
				   LoadBrandCatalogs(childId.Brand);

				   return true;
			   },
			   (tok, result) => // then
			   {
				   if (result)
				   {
					   GetDispatcherContext().BeginInvoke(() =>
					   {
						   _activity.SearchActions.DisplayToolItemDetails(childId, parentNodeId, isForCustomTool, msObjectId, toolItem);
					   });
				   }
			   },
				Resource.LoadingData
			);
		}

		public bool IsSendCopyToVisible
		{
			get
			{
				// Read from configuration on every access.
				return GetApplicationConfiguration().EnableSendCopyTo;
			}
		}

		protected virtual bool CanSendCopyTo(object obj)
		{
			// Checks SelectedItems, the same default that SendCopyTo uses when it gets no explicit
			// node list.
			return CanItemsSendCopyTo(SelectedItems);
		}

		protected virtual void SendCopyTo(object obj)
		{
			// Source object for send copy
			IEnumerable<AssemblyNodeViewModel> entityToBeSent = obj as IEnumerable<AssemblyNodeViewModel>;
			// A command parameter that is not a node sequence falls back to a snapshot of the
			// selection, taken when the command runs.
			if (entityToBeSent == null)
			{
				// Default is all selected items
				entityToBeSent = SelectedItems.ToList();
			}

			// The view comes from the shared composition container. CreateAndSendJob is handed
			// over as the callback that the send dialog calls later.
			ISendEntityView view = ApplicationObjectsProvider.Instance.Get<CompositionContainer>().GetExportedValue<ISendEntityView>();
			SendEntityViewModel sendEntityViewModel = new SendEntityViewModel(_context, view, CreateAndSendJob, entityToBeSent,
				Resource.SendCopyTo, false, true);
			sendEntityViewModel.ShowWindow();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Called back by SendEntityViewModel. An entity that is not a node sequence gives null.
		/// </summary>
		private ISendOperationResults CreateAndSendJob(List<string> emailAddresses, string emailMessage, bool includeJobThread,
			object entityToSend)
		{
			var nodes = entityToSend as IEnumerable<AssemblyNodeViewModel>;
			if (nodes == null)
			{
				return null;
			}

			// Get ids    
			List<long> toolAssemblyIds;
			List<long> toolItemIds;
			List<IToolItemInfoExtended> toolItemInfos;

			GetSendCopyToIds(nodes.ToList(), this, out toolAssemblyIds, out toolItemIds, out toolItemInfos);

			List<ISendJobResult> results = new List<ISendJobResult>();

			// The library path also sends library item infos. Other subclasses pass null for them
			// and fix units to Metric.
			if (this is ToolLibraryViewModel)
			{
				results = GetUser().CreateAndSendJob(emailAddresses, emailMessage, toolAssemblyIds, toolItemIds, toolItemInfos);
			}
			else
			{
				// Other applications, e.g. Job
				results = GetUser().CreateAndSendJob(emailAddresses, emailMessage, toolAssemblyIds, toolItemIds, null, null, Units.Metric);
			}

			return DataHelpers.ConvertToOperationResults(results);
		}

		/// <summary>
		/// Tool rows are added in flattened-tree order, and the misc group, when present, is added
		/// last. The part legend is recomputed from scratch and raised once at the end.
		/// </summary>
		private void BuildViewModelsForToolItemsAndParts(Dictionary<IToolAssembly, TempToolAssemblyFetchInfo> assembliesToViewModelMap)
		{
			_showPartLegend = false;

			foreach (var toolAssembly in assembliesToViewModelMap.Keys)
			{
				var assemblyFetchInfo = assembliesToViewModelMap[toolAssembly];

				foreach (var toolItem in assemblyFetchInfo.ToolItems)
				{
					// The unit comes from the owning job's owner preferences, so every tool in one
					// assembly shares it.
					Units unitPreference = toolAssembly.Info.JobOwner.Info.Owner.Preferences.BaseUnit;

					var assemblyToolVm = CreateAssemblyToolViewModelFromToolAndParts(toolItem, unitPreference);
					assemblyFetchInfo.AssemblyViewModel.Items.Add(assemblyToolVm);

					SetPartNumberModificationListener(assemblyToolVm);
				}

				var miscItemsFromAssembly = toolAssembly.GetMiscItems();
				if (miscItemsFromAssembly != null && miscItemsFromAssembly.Any())
				{
					// The group uses the assembly's first brand, so it needs a non-empty Brands
					// list. HandleItemPartNumberModified is passed in so misc rows report
					// part-number edits here.
					var assemblyMiscToolsGroupVm = AssemblyHelper.CreateMiscToolsGroupViewModel(_context,
						toolAssembly, miscItemsFromAssembly, null,null, ItemOriginType,
						toolAssembly.Info.Brands[0],HandleItemPartNumberModified);

					assemblyFetchInfo.AssemblyViewModel.Items.Add(assemblyMiscToolsGroupVm);
					assemblyMiscToolsGroupVm.IsSelectCheckboxVisible = _showCheckBoxAtChildren;

					assemblyMiscToolsGroupVm.Items.ForEach(x => x.IsSelectCheckboxVisible = _showCheckBoxAtChildren);
					assemblyMiscToolsGroupVm.Items.SelectMany(q => q.Items).OfType<SparePartViewModel>().ForEach(x => x.IsSelectCheckboxVisible = _showCheckBoxAtChildren);

					// Any excluded misc spare part turns the legend on; it is never turned back
					// off within one fetch.
					if (assemblyMiscToolsGroupVm.Items.SelectMany(q => q.Items).OfType<SparePartViewModel>().Any(q => q.SparePart.IsIncluded == false))
					{
						_showPartLegend = true;
					}
				}
			}

			RaisePropertyChanged(() => ShowPartLegend);
		}

		private AssemblyToolItemViewModel CreateAssemblyToolViewModelFromToolAndParts(IToolItem tool, Units unit)
		{
			// The assembly tool row gets the tool's image, its brand, cart visibility from that
			// brand's e-commerce access, and the child checkbox setting.
			var assemblyToolVm = AssemblyHelper.CreateAssemblyToolItemViewModel(_context, tool.Info.Owner, tool, unit, null, ItemOriginType);
			var brand = tool.Info.Brand;

			assemblyToolVm.ImageName = tool.Info.ImageName;
			assemblyToolVm.Brand = brand;
			assemblyToolVm.IsShoppingCartVisible = ClientBranding.CanAccessECommerce(brand);
			assemblyToolVm.IsSelectCheckboxVisible = _showCheckBoxAtChildren;

			// Materialised once because it is enumerated twice, for the legend check and for the
			// checkbox update.
			var sparePartViewModels = assemblyToolVm.Items.OfType<SparePartViewModel>().ToArray();
			if (sparePartViewModels.Any(q => q.SparePart.IsIncluded == false))
			{
				_showPartLegend = true;
			}

			// When using AssemblyMiscToolsGroupViewModel the parts needs the selection checkbox visible also
			sparePartViewModels.ForEach(x => x.IsSelectCheckboxVisible = _showCheckBoxAtChildren);

			return assemblyToolVm;
		}

		/// <summary>
		/// Flattens the tool tree of an assembly, starting at the given root and following the workpiece side neighbors.
		/// </summary>
		private List<IToolItem> CreateFlattenedTreeViewOfAssembly(IToolItem toolItem, List<IToolItem> toolItemsOpt = null)
		{
			if (toolItemsOpt == null)
			{
				toolItemsOpt = new List<IToolItem>();
			}

			if (toolItem == null)
			{
				return toolItemsOpt;
			}

			toolItemsOpt.Add(toolItem);

			if (toolItem.WorkpieceSideToolItemNeighbors != null)
			{
				foreach (var child in toolItem.WorkpieceSideToolItemNeighbors)
				{
					CreateFlattenedTreeViewOfAssembly(child, toolItemsOpt);
				}
			}

			return toolItemsOpt;
		}

		private IEnumerable<ICustomerPartNumberInfo> GetToolbossPartNumberInfosForToolsInAssemblies(IEnumerable<IToolAssembly> assemblies)
		{
			// A separate inventory service is created from the context's current session instead
			// of reusing _inventoryService.
			var inventoryService = InventoryService.Create(_context.GetSession());

			// Object ids are grouped by brand in hash sets, so a tool or misc item appearing in
			// several assemblies is requested once. Example: item 5 of the same brand in two
			// assemblies ends up as a single entry.
			Dictionary<Brand, HashSet<long>> itemIdsByBrand = new Dictionary<Brand, HashSet<long>>();

			foreach (var toolAssembly in assemblies)
			{
				foreach (var toolItemInfo in toolAssembly.Info.ToolAssemblyItems.ToolItemTree.ToolItems)
				{
					if (!itemIdsByBrand.ContainsKey(toolItemInfo.Brand))
					{
						itemIdsByBrand[toolItemInfo.Brand] = new HashSet<long>();
					}

					itemIdsByBrand[toolItemInfo.Brand].Add(toolItemInfo.ObjectId);
				}

				foreach (var miscItemInfo in toolAssembly.Info.ToolAssemblyItems.MiscItems)
				{
					if (!itemIdsByBrand.ContainsKey(miscItemInfo.Brand))
					{
						itemIdsByBrand[miscItemInfo.Brand] = new HashSet<long>();
					}

					itemIdsByBrand[miscItemInfo.Brand].Add(miscItemInfo.ObjectId);
				}
			}

			// One inventory call covers all brands; the sets are copied into lists for it.
			var partNumberInfos = inventoryService.GetCustomerPartNumbersFromToolBoss(itemIdsByBrand.ToDictionary(p => p.Key, q => new List<long>(q.Value)));

			return partNumberInfos;
		}

		private void LoadBrandCatalogs(Brand brand)
		{
			var dataProvider = _context.GetProvider<IToolsTreeDataProvider>();
			// Catalogs are loaded for the single brand of the tool being shown.
			dataProvider.LoadBrandCatalogs(new List<Brand> { brand}, true);
		}

		private void SetPartNumberModificationListener(AssemblyToolItemViewModel assemblyToolItemViewModel)
		{
			// Covers the tool row and its direct spare parts; misc rows are wired through the
			// callback passed when the misc group is created.
			assemblyToolItemViewModel.OnItemPartNumberModified += HandleItemPartNumberModified;

			foreach (var sparePart in assemblyToolItemViewModel.Items.OfType<SparePartViewModel>())
			{
				sparePart.OnItemPartNumberModified += HandleItemPartNumberModified;
			}
		}

		private void UpdatePartNumbersForItems(long objectId, string partNumber)
		{
			// Every assembly is scanned, so an item used in several assemblies updates everywhere.
			foreach (var assembly in AssembliesCollection)
			{
				foreach (var item in assembly.Items)
				{
					if (item is AssemblyToolItemViewModel)
					{
						var toolItem = (AssemblyToolItemViewModel)item;

						// When the tool itself matches, its spare parts are not checked in this
						// pass.
						if (toolItem.ToolItem.Info.ObjectId == objectId)
						{
							toolItem.UpdateCustomerPartNumber(partNumber);
						}
						else
						{
							UpdateToolItemItemSparePartsNumber(toolItem, objectId, partNumber);
						}
					}
					else if (item is AssemblyMiscToolsGroupViewModel)
					{
						foreach (var miscItem in item.Items.OfType<AssemblyMiscItemViewModel>())
						{
							if (miscItem.ItemInfo.ObjectId == objectId)
							{
								miscItem.UpdateCustomerPartNumber(partNumber);
							}
							else
							{
								UpdateToolItemItemSparePartsNumber(miscItem, objectId, partNumber);
							}
						}
					}
				}
			}
		}

		private void UpdatePartNumbersForItemsInItemsView(long objectId, string partNumber, Brand brand)
		{
			// Only a ToolLibraryViewModel has a separate items view; other subclasses skip this
			// step.
			if (this is ToolLibraryViewModel toolLibraryVm)
			{
				toolLibraryVm.MyItems?.ForEach(t => t.UpdateCustomerPartNumber(objectId, partNumber, brand));
			}
		}

		private void UpdateToolItemItemSparePartsNumber(AssemblyNodeViewModel toolItem, long objectId, string partNumber)
		{
			// Only direct spare-part children are checked.
			foreach (var sparePartVm in toolItem.Items.OfType<SparePartViewModel>())
			{
				if (sparePartVm.ObjectId == objectId)
				{
					sparePartVm.UpdateCustomerPartNumber(partNumber);
				}
			}
		}

		#endregion

		#region ISendCopyTo

		protected bool CanItemsSendCopyTo(IEnumerable<AssemblyNodeViewModel> items)
		{
			// Tool rows and library items always qualify. An assembly row qualifies when any
			// selected assembly row is unrestricted, which is not necessarily that item itself.
			return items.AnyOpt(item => (item is AssemblyViewModel && SelectedAssembliesRows.AnyOpt(r => !r.ToolAssembly.Info.IsRestricted)) ||
				item is AssemblyToolItemViewModel || item is ToolLibraryItemViewModel);
		}

		/// <summary>
		/// Restricted assemblies are dropped. Tools whose assembly is also selected are dropped as
		/// duplicates. When every tool of an unrestricted assembly is selected, the assembly id is
		/// sent instead. Example: tools t1 and t2 of assembly A selected alone send A's id only; t1
		/// alone sends t1's AssemblyToolItemId.
		/// </summary>
		private void GetSendCopyToIds(IReadOnlyList<AssemblyNodeViewModel> items, IAssemblage parentViewModel,
			out List<long> toolAssemblyIds, out List<long> toolItemIds, out List<IToolItemInfoExtended> toolItemInfos)
		{
			toolAssemblyIds = new List<long>();
			toolItemIds = new List<long>();
			toolItemInfos = new List<IToolItemInfoExtended>();

			if (items == null)
			{
				return;
			}

			var assemblyNodes = items.OfType<AssemblyViewModel>().ToList();
			var toolItemNodes = items.OfType<AssemblyToolItemViewModel>().ToList();
			var mylibToolItemNodes = items.OfType<ToolLibraryItemViewModel>().ToList();
			//Remove restricted Assy
			assemblyNodes.RemoveAll(node => node.ToolAssembly.Info.IsRestricted);
			// Avoid duplicate entries
			assemblyNodes.ForEach(node =>
			{
				node.Items.OfType<AssemblyToolItemViewModel>().ForEach(toolItem =>
				{
					toolItemNodes.Remove(toolItem);
				});
			});
			// Check if parent Assy is selected
			toolItemNodes.ToList().ForEach(item =>
			{
				var parent = AssemblyHelper.FindParentAssembly(item, parentViewModel);
				if (parent == null)
				{
					return;
				}

				var children = parent.Items.OfType<AssemblyToolItemViewModel>();
				// Do not remove item from list if its parent is a restricted assy
				if (parent.ToolAssembly.Info.IsRestricted)
				{
					return;
				}
				// Remove child if all children are selected
				if (children.All(child => toolItemNodes.Contains(child)))
				{
					assemblyNodes.Add(parent);
					toolItemNodes.RemoveAll(child => children.Contains(child));
				}
			});
			// Assy ids
			toolAssemblyIds.AddRange(assemblyNodes.Select(node => node.ToolAssembly.Info.Id));
			// Tools Ids
			toolItemIds.AddRange(toolItemNodes.Select(node => node.AssemblyToolItemId));
			// Tool Item ids from search
			toolItemInfos.AddRange(mylibToolItemNodes.Select(item => new ToolItemInfo(item.ObjectId, item.ToolProductInfoExt.ParentNodeId,
				AssemblyToolItemSide.Unknown, item.ImageName, item.Text, 0, false,false, item.ToolProductInfoExt.Brand )));
		}

		#endregion

		#region Export

		private bool CanExportAssembly(object obj)
		{
			// Each check also sets the tooltip that explains why export is disabled. It is cleared
			// when nothing is selected and when export is allowed.
			if (SelectedItems.CountOpt() < 1)
			{
				ExportAssemblyButtonToolTip = null;
				return false;
			}

			// Any non-assembly row in the selection blocks export, even alongside valid assembly
			// rows.
			if (SelectedItems.AnyOpt(item => !(item is AssemblyViewModel)))
			{
				ExportAssemblyButtonToolTip = Resource.OnlyAssemblyRowsCanExport;
				return false;
			}

			if (SelectedItems.OfType<AssemblyViewModel>().AnyOpt(item => item.ToolAssembly.Info.IsRestricted))
			{
				ExportAssemblyButtonToolTip = Resource.AssemblyRestrictedFromExport;
				return false;
			}

			ExportAssemblyButtonToolTip = null;
			return true;
		}

		private void ExportAssemblies(object obj)
		{
			// Requires the runtime type to be one of those mapped in GetExportActivityType; any
			// other subclass throws there before the dialog opens.
			var assemblies = SelectedItems.OfType<AssemblyViewModel>().SelectOpt(item => item.ToolAssembly).ToList();
			var controller = new ExportToolAssembliesController(_context, assemblies, GetExportActivityType());
			ShowDialog(controller.ContainerViewModel, false);
		}

		private ToolAssemblyActivityType GetExportActivityType()
		{
			// The export activity comes from the concrete subclass. Any other type throws
			// ArgumentException.
			switch (this)
			{
				case MyToolsLibraryViewModel _:
					return ToolAssemblyActivityType.ToolsLibrary;

				case MyWorkholdingsViewModel _:
					return ToolAssemblyActivityType.WorkholdingsLibrary;

				case ToolAssemblySummaryViewModel _:
					return ToolAssemblyActivityType.ToolAssemblySummary;

				case WorkholdingAssemblySummaryViewModel _:
					return ToolAssemblyActivityType.WorkholdingAssemblySummary;
				default:
					throw new ArgumentException("Found unrecognized export activity type.");
			}
		}

		#endregion

		#region Supporting data

		/// <summary>
		/// Pairs each new assembly row with its flattened tools until
		/// BuildViewModelsForToolItemsAndParts turns them into child rows.
		/// </summary>
		protected struct TempToolAssemblyFetchInfo
		{
			public AssemblyViewModel AssemblyViewModel;
			public List<IToolItem> ToolItems;
		}

		/// <summary>
		/// Carries the same pair of values that LockJobIfNeededAndStartEditingAssemblies takes.
		/// </summary>
		protected struct HyperLinkClickEventArgsParameter
		{
			public SelectedTarget SelectedTarget;
			public IJob TargetJob;
		}

		#endregion
	}
}
