/*
 * Builds the presentation models for a machining feature-sequence page. The presenter either
 * creates a MachiningSequencePageViewModel and registers it as the active view model for data
 * access, or takes an existing one, then wraps it in a Model with a header, a description and a
 * navigation bar. Model keeps one FeatureSequenceTabModel per entry in the view model's Operations
 * list and rebuilds or patches Tabs as that list changes. It also builds menu buttons whose
 * Enabled state follows the commands' CanExecute. Each tab watches its operation and, when the
 * operation's content is pre-assembly data, converts it to a SpreadSheetModel on a long-running
 * task and assigns the result on the UI thread. Event subscriptions go through WeakEventManager
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.Common.Core.Helpers;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Components.Spreadsheet;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.ToolAdvisor;
using Telerik.Windows.Controls;
using MiviNor._Stubs;
using MiviNor.Common.Helpers;
using TaskHelper = MiviNor.CommonMobile.Helpers.TaskHelper;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
	/// <summary>
	/// Holds the services shared by every model it creates; nested tab models reach the spreadsheet
	/// converter through the presenter reference they receive.
	/// </summary>
	public class FeatureSequencePagePresenter
	{
		readonly IWorkflowAggregator _workflowAggregator;
		readonly IUser _user;
		readonly ISession _session;
		readonly NavigationBarModelProducer2 _navigationBarModelProducer;
		readonly PreAssembliesToSpreadSheetConverter _preAssembliesToSpreadSheetConverter;

		public FeatureSequencePagePresenter(IWorkflowAggregator workflowAggregator, IUser user, ISession session,
			NavigationBarModelProducer2 navigationBarModelProducer,
			PreAssembliesToSpreadSheetConverter preAssembliesToSpreadSheetConverter)
		{
			_workflowAggregator = workflowAggregator;
			_user = user;
			_session = session;
			_navigationBarModelProducer = navigationBarModelProducer;
			_preAssembliesToSpreadSheetConverter = preAssembliesToSpreadSheetConverter;
		}

		/// <summary>
		/// Creates a view model from the aggregator's application context and registers it for data
		/// access before initializing it with the strategy, then hands it to the overload below.
		/// </summary>
		public Model CreateModel(IMachiningFeatureSequence featureStrategy)
		{
            // featureStrategy must not be null, since ToString is called on it here.
            Logger.Log.Info("FeatureSequencePagePresenter.CreateModel " + featureStrategy.ToString());
			MachiningSequencePageViewModel viewModel = new MachiningSequencePageViewModel(_workflowAggregator.ApplicationContext);
			_workflowAggregator.SetActiveViewModelForDal(viewModel);

			viewModel.Initialize(featureStrategy);

			return CreateModel(viewModel);
		}

		/// <summary>
		/// Needs _user.CurrentJob to be set, because the navigation bar is generated from the
		/// current job's tool assembly together with the view model's Sequence.
		/// </summary>
		public Model CreateModel(MachiningSequencePageViewModel viewModel)
		{
			IToolAssembly activeToolAssembly = _user.CurrentJob.CurrentToolAssembly;
			NavigationBarModel navigation = _navigationBarModelProducer.GenerateNavigation(activeToolAssembly, viewModel.Sequence);

			// The Model constructor builds tabs and menu buttons before this initializer assigns
			// the loading message, header, description and navigation.
			Model m = new Model(_workflowAggregator, this, viewModel)
			{
				LoadingMessage = ClientLocalizableResources.BestSequence,
				Header = viewModel.Header,
				Description = viewModel.Description,
				NavigationBarModel = navigation
			};

			return m;
		}

	    /// <summary>
	    /// Rebuilds Headers2 from the grid columns in their given order. Each header takes
	    /// Headers2.Count as its index at the moment it is added, so three ordinary columns get
	    /// indexes 0, 1 and 2. Templates recognised by name get string headers.
	    /// </summary>
	    public static void SetupFilteredHeaders(SpreadSheetModel spreadSheet, List<GridViewColumn> columns)
		{
			spreadSheet.Headers2.Clear();

	        var resultItemViewModelType = typeof(ResultItemViewModel);

			foreach (GridViewColumn c in columns)
			{
				if (c.CellTemplate?.TemplateName == "AdvisorShowGlobalAvailabilityDataTemplate")
				{
					spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, c.Header ?? "", spreadSheet.Headers2.Count, true, ColumnDataType.String));
				}
				else if (c.CellTemplate?.TemplateName == "ToolItemStatusDataTemplate")
				{
					spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, c.Header ?? "", spreadSheet.Headers2.Count, true, ColumnDataType.String));
				}
				else if (c.CellTemplate?.TemplateName == "resultMyToolsDataTemplate")
				{
					// Same as the two templates above, except that this column is also marked
					// sortable.
					spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, c.Header ?? "", spreadSheet.Headers2.Count, true, ColumnDataType.String) { SortingAvailable = true });
				}
				else if (c.CellTemplate?.TemplateName == "PreferredToolCellTemplate")
				{
					// The preferred-tool column becomes an image header that uses the column
					// header's Image and the column tooltip; it gets no index or data type.
					ImageSpreadSheetHeader preferredColumn = new ImageSpreadSheetHeader
					{
						ImagePath = c.Header.Image,
						Tooltip = c.ToolTip
					};
					spreadSheet.Headers2.Add(preferredColumn);
				}
				else
				{
					// Defaults to String; a data type is inferred only for columns that have no
					// cell template and that have a member binding.
					var columnDataType = ColumnDataType.String;

                    // detect DataTypes
				    if (c.CellTemplate == null && c.DataMemberBinding != null)
				    {
				        // Looks up the bound name on ResultItemViewModel. A decimal or decimal?
				        // property gives Numeric, and int or int? gives NumericInteger. Any other
				        // type, or a name with no matching property (pi is null), leaves String.
				        var pi = resultItemViewModelType.GetProperty(c.DataMemberBinding.Name);

				        if (pi?.PropertyType == typeof(decimal) || pi?.PropertyType == typeof(decimal?))
				        {
				            columnDataType = ColumnDataType.Numeric;
				        }
				        else if (pi?.PropertyType == typeof(int) || pi?.PropertyType == typeof(int?))
				        {
				            columnDataType = ColumnDataType.NumericInteger;
				        }
				    }

				    // Templated columns falling through to here get false for both the constructor
				    // flag and SortingAvailable; plain bound columns get true for both.
				    spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, c.Header ?? "", spreadSheet.Headers2.Count, c.CellTemplate == null, columnDataType) { SortingAvailable = c.CellTemplate == null});
				}
			}

			// Switches the spreadsheet over to the Headers2 collection that was just filled.
			spreadSheet.UseHeaders2 = true;
		}

		/// <summary>
		/// Tab model for a single machining operation. Its LoadingTask first waits for the
		/// operation's content to arrive, then tracks each spreadsheet rebuild.
		/// </summary>
		public class FeatureSequenceTabModel : ModelBase, IFeatureSequenceTabModel
		{
			readonly MachiningOperationViewModel _machiningOperationViewModel;
			readonly FeatureSequencePagePresenter _presenter;
			/// <summary>
			/// Property names are taken from expressions once per type, so the change handler
			/// compares against these strings instead of literals.
			/// </summary>
			static string ContentPropertyName = PropertyHelper.ExtractPropertyName((Expression<Func<MachiningOperationViewModel, object>>)(x => x.Content));
			static string ResultMessagePropertyName = PropertyHelper.ExtractPropertyName((Expression<Func<MachiningOperationViewModel, string>>)(x => x.ResultMessage));
			static string ResultsOptionCaptionPropertyName = PropertyHelper.ExtractPropertyName((Expression<Func<MachiningOperationViewModel, string>>)(x => x.ResultsOptionCaption));
			static string DisplayedAssembliesPropertyName = PropertyHelper.ExtractPropertyName((Expression<Func<PreAssembliesDataViewModel, IList<PreAssemblyViewModel>>>)(x => x.DisplayedAssemblies));
			static string CanUserToggleResultSizePropertyName = PropertyHelper.ExtractPropertyName((Expression<Func<MachiningOperationViewModel, bool>>)(x => x.CanUserToggleResultSize));
			SpreadSheetModel _spreadSheet;
			bool _isActive;
			/// <summary>
			/// Pre-assembly content currently being followed; it is replaced whenever the
			/// operation's Content changes.
			/// </summary>
			PreAssembliesDataViewModel _content;

			public event EventHandler TabActivated;
			/// <summary>
			/// Raised by SwitchToThisTab; Model subscribes to it in CreateTab so it can keep a
			/// single active tab.
			/// </summary>
			protected virtual void OnTabActivated()
			{
				TabActivated?.Invoke(this, EventArgs.Empty);
			}

			/// <summary>
			/// Completed on the first Content change: true if content is present, false if not.
			/// Later TrySetResult calls leave that result unchanged; RemoveTab also completes it
			/// with false.
			/// </summary>
			public TaskCompletionSource<bool> LoadingTabTableTask { get; set; }

			public bool IsActive
			{
				get { return _isActive; }
				set
				{
					// Skips the notification when the value has not changed.
					if (value.Equals(_isActive))
					{
						return;
					}
					_isActive = value;
					OnPropertyChanged();
				}
			}

			/// <summary>
			/// Marks this tab active and raises TabActivated so the owning Model deactivates the
			/// others and updates ActiveTab.
			/// </summary>
			public void SwitchToThisTab()
			{
				IsActive = true;
				OnTabActivated();
			}

			/// <summary>
			/// Until content first arrives, the tab reports the BestSequence message through
			/// LoadingTabTableTask.
			/// </summary>
			public FeatureSequenceTabModel(MachiningOperationViewModel machiningOperationViewModel, FeatureSequencePagePresenter presenter)
			{
				LoadingTabTableTask = new TaskCompletionSource<bool>();
				LoadingMessage = ClientLocalizableResources.BestSequence;
				LoadingTask = LoadingTabTableTask.Task;

				_machiningOperationViewModel = machiningOperationViewModel;
				_presenter = presenter;
				// Follows the operation's own property changes.
				WeakEventManager.SetPropertyChangedHandler<FeatureSequenceTabModel>(
					this, 
					e => machiningOperationViewModel.PropertyChanged += e, 
					e => machiningOperationViewModel.PropertyChanged -= e, 
					(host, sender, e) => host.MachiningOperationViewModelOnPropertyChanged(sender, e));

				// If pre-assembly content already exists, its changes (such as
				// DisplayedAssemblies) are routed to the same handler.
				var preAssemblyDataViewModel = _machiningOperationViewModel.Content as PreAssembliesDataViewModel;
				if (preAssemblyDataViewModel != null)
				{
					WeakEventManager.SetPropertyChangedHandler<FeatureSequenceTabModel>(
						this,
						e => preAssemblyDataViewModel.PropertyChanged += e,
						e => preAssemblyDataViewModel.PropertyChanged -= e,
						(host, sender, e) => host.MachiningOperationViewModelOnPropertyChanged(sender, e));
				}
			}

			/// <summary>
			/// Receives events from both the operation and its pre-assembly content, and tells them
			/// apart only by property name.
			/// </summary>
			void MachiningOperationViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
			{
				if (propertyChangedEventArgs.PropertyName == ContentPropertyName)
				{
					// Detaches from the previous content before switching to the new one.
					if (_content != null)
					{
						_content.PropertyChanged -= MachiningOperationViewModelOnPropertyChanged;
					}

					if (_machiningOperationViewModel.Content != null)
					{
						LoadingTabTableTask.TrySetResult(true);
					}
					else
					{
						LoadingTabTableTask.TrySetResult(false);
					}
					 
					// When the new content is pre-assembly data, the tab subscribes to it and
					// rebuilds the spreadsheet from it.
					_content = _machiningOperationViewModel.Content as PreAssembliesDataViewModel;
					if (_content != null)
					{
                        var preAssemblyDataViewModel = _machiningOperationViewModel.Content as PreAssembliesDataViewModel;
						WeakEventManager.SetPropertyChangedHandler<FeatureSequenceTabModel>(
                            this,
                            e => preAssemblyDataViewModel.PropertyChanged += e,
                            e => preAssemblyDataViewModel.PropertyChanged -= e,
							(host, s, e) => host.MachiningOperationViewModelOnPropertyChanged(s, e));
						RecreateSpreadsheet();
					}
					// Error and notification contents are exposed through ExceptionMessage instead
					// of a spreadsheet.
					if ((_machiningOperationViewModel.Content is ExceptionMessageViewModel) || (_machiningOperationViewModel.Content is NotificationMessageViewModel))
					{
						ExceptionMessage = _machiningOperationViewModel.Content;
					}
				}
				else if (propertyChangedEventArgs.PropertyName == DisplayedAssembliesPropertyName)
				{
					// A change in the displayed assemblies triggers a rebuild only while the
					// content is pre-assembly data.
					if (_content != null)
					{
						RecreateSpreadsheet();
					}
				}
				else if (propertyChangedEventArgs.PropertyName == ResultMessagePropertyName)
				{
					// Header is derived from ResultMessage, so the change is re-raised under
					// Header; the two button properties below are handled the same way.
					OnPropertyChanged(nameof(Header));
				}
				else if (propertyChangedEventArgs.PropertyName == ResultsOptionCaptionPropertyName)
				{
					OnPropertyChanged(nameof(AlternativeChoicesButtonText));
				}
				else if (propertyChangedEventArgs.PropertyName == CanUserToggleResultSizePropertyName)
				{
					OnPropertyChanged(nameof(AlternativeChoicesButtonVisible));
				}
			}

			/// <summary>
			/// Runs the conversion on a long-running background task and assigns the result on the
			/// UI thread. LoadingTask is replaced by a new task that completes only after that
			/// assignment, so the LoadingData message stays up until the spreadsheet is set.
			/// _content is read when the task runs, not when it is queued.
			/// </summary>
			void RecreateSpreadsheet()
			{
				LoadingMessage = ClientLocalizableResources.LoadingData;
				var tcs = new TaskCompletionSource<bool>();
				TaskHelper.StartNewLongRunning(() =>
				{
					SpreadSheetModel spreadsheet = _presenter._preAssembliesToSpreadSheetConverter.Convert(_content);
					TaskHelper.BeginInvokeOnUIThread(() =>
					{
						SpreadSheet = spreadsheet;
						tcs.TrySetResult(true);
					});
				});
				LoadingTask = tcs.Task;
			}

			/// <summary>
			/// For OperationName "A" and ResultMessage "B", this gives "A B"; a null ResultMessage
			/// gives "A " because string concatenation treats null as empty.
			/// </summary>
			public string Header => _machiningOperationViewModel.OperationName + " " + _machiningOperationViewModel.ResultMessage;
			/// <summary>
			/// A null description is shown as an empty string.
			/// </summary>
			public string Description => _machiningOperationViewModel.Description ?? string.Empty;
			public SpreadSheetModel SpreadSheet
			{
				get { return _spreadSheet; }
				set
				{
					// Skips the notification when the same spreadsheet is assigned again.
					if (Equals(value, _spreadSheet))
					{
						return;
					}
					_spreadSheet = value;
					OnPropertyChanged();
				}
			}
			public bool AlternativeChoicesButtonVisible => _machiningOperationViewModel.CanUserToggleResultSize;
			public string AlternativeChoicesButtonText => _machiningOperationViewModel.ResultsOptionCaption;

			/// <summary>
			/// Runs the operation's results-option command with a null parameter; the button's
			/// visibility and text come from the two properties above.
			/// </summary>
			public void ExecuteAlternativeChoicesButton()
			{
				_machiningOperationViewModel.ResultsOptionCommand.Execute(null);
			}

			/// <summary>
			/// Detaches the handlers and disposes the current spreadsheet.
			/// </summary>
			public void Dispose()
			{
				if (_machiningOperationViewModel != null)
				{
					_machiningOperationViewModel.PropertyChanged -= MachiningOperationViewModelOnPropertyChanged;
				}
				if (_content != null)
				{
					_content.PropertyChanged -= MachiningOperationViewModelOnPropertyChanged;
				}
				if (SpreadSheet != null)
				{
					SpreadSheet.Dispose();
				}
			}
		}

		/// <summary>
		/// Page model that owns the tabs and the menu, and exposes the sequence view model for data
		/// access.
		/// </summary>
		public class Model : ModelBase, IModel, IModelWithDalViewModel
		{
			readonly IWorkflowAggregator _workflowAggregator;
			readonly FeatureSequencePagePresenter _presenter;
			/// <summary>
			/// Set to null by Dispose; handlers check for null so that events arriving after
			/// disposal do nothing.
			/// </summary>
			MachiningSequencePageViewModel _viewModel;
			IFeatureSequenceTabModel _activeTab;

			public MachiningSequencePageViewModel ViewModel => _viewModel;
			public ButtonWithImageModel AddToolToJob { get; internal set; }
			public ButtonWithImageModel ReturnToFeaturesButton { get; internal set; }
			public ButtonWithImageModel AddToolToOthersButton { get; internal set; }
			public List<ButtonWithImageModel> Menu { get; internal set; }
			public BindingList<IFeatureSequenceTabModel> Tabs { get; internal set; }
			public String Header { get; internal set; }
			public String Description { get; internal set; }
			public NavigationBarModel NavigationBarModel { get; internal set; }

			public IFeatureSequenceTabModel ActiveTab
			{
				get { return _activeTab; }
				set
				{
					if (Equals(_activeTab, value))
					{
						return;
					}
					_activeTab = value;
					OnPropertyChanged();
				}
			}

			/// <summary>
			/// Menu and Tabs are created before the null check, so a null view model yields an
			/// empty page with no tabs or buttons.
			/// </summary>
			internal Model(IWorkflowAggregator workflowAggregator, FeatureSequencePagePresenter presenter, MachiningSequencePageViewModel viewModel)
			{
				_workflowAggregator = workflowAggregator;
				_presenter = presenter;
				_viewModel = viewModel;

				Menu = new List<ButtonWithImageModel>();
				Tabs = new BindingList<IFeatureSequenceTabModel>();

				if (_viewModel == null)
				{
					return;
				}

				RegenerateTabs();
				var operations = _viewModel.Operations;
				// Keeps Tabs in step with Operations through OperationsOnListChanged.
				WeakEventManager.SetListChangedHandler<Model>(
					this,
					e => operations.ListChanged += e,
					e => operations.ListChanged -= e,
					(host, sender, e) => host.OperationsOnListChanged(sender, e));

				// Two menu shapes are possible: with a return-to-features command, the menu is
				// [ReturnToFeaturesButton, AddToolToJob]; without one, it is
				// [AddToolToOthersButton].
				if (viewModel.ReturnToFeatureListCommandIsAvailable)
				{
					var addToJobCommand = _viewModel.AddToCurrentJobCommand;
					WeakEventManager.SetAnyHandler<Model>(
						this,
						e => addToJobCommand.CanExecuteChanged += e,
						e => addToJobCommand.CanExecuteChanged -= e,
						(host, sender,e) => host.AddToJobCommandOnCanExecuteChanged(sender, e));

					// The action runs the command and returns the view model's ExecuteAsyncTask,
					// so the button can await the work the command started.
					AddToolToJob = new ButtonWithImageModel("/Icons/FromDesktop/briefcaseadd.png", ClientLocalizableResources.AddSelectedToolsToJob, () =>
					{
						Logger.Log.Info("Adding Feature to Job");
						viewModel.AddToCurrentJobCommand.Execute(null);
						return viewModel.ExecuteAsyncTask;
					})
					{ Enabled = viewModel.AddToCurrentJobCommand.CanExecute(null) };
					Menu.Add(AddToolToJob);

					ReturnToFeaturesButton = new ButtonWithImageModel("/Icons/FromDesktop/feature_default.png", ClientLocalizableResources.ReturnToFeatureList, () =>
					{						
						// Opens the job edit screen on its Features subview for the current job;
						// there is nothing to await.
						workflowAggregator.ShowJobEditScreen(workflowAggregator.User.CurrentJob, EditJobSubviewType.Features);
                        return TaskHelper.CompletedTask;
					})
					{ Enabled = true };
					Menu.Insert(0, ReturnToFeaturesButton);
				}
				else
				{
					// Building the submenu first runs AddToolToJobCommand, then maps each visible
					// menu item to a submenu entry. If MenuItems is null, the submenu is null.
					AddToolToOthersButton = new ButtonWithImageModel("/Icons/FromDesktop/briefcaseadd.png", ClientLocalizableResources.AddTo)
					{
						Enabled = viewModel.AddToolToJobCommand.CanExecute(null),
						GetSubmenuItems = () =>
						{
							viewModel.AddToolToJobCommand.Execute(null);
							return viewModel.MenuItems?
								.Where(x=>x.Visible)
								.Select(x => new TaskPanelSubmenuItem(x.Name, x.Image.Url,
								x.SelectedCommand == viewModel.AddToOtherJobsCommand ? 
											new Func<object, Task>(_ => 
											{
												viewModel.ExecuteAsyncTask = TaskHelper.StartNewLongRunning(() => x.SelectedCommand.Execute(null), 
													true, false, true, default(TaskHelper.StartTaskParameters).DoNotWaitForTasksInTests());
												return TaskHelper.CompletedTask;
											}) : 
											_ =>
											{
												x.SelectedCommand.Execute(null); 
												return viewModel.ExecuteAsyncTask;
											} ))
								.ToList();
						}
					};
					// Changes in this command's executability are routed to
					// AddToOtherJobCommandOnCanExecuteChanged.
					var addToJobCommand = viewModel.AddToolToJobCommand;
					WeakEventManager.SetAnyHandler<Model>(
								this,
								e => addToJobCommand.CanExecuteChanged += e,
								e => addToJobCommand.CanExecuteChanged -= e,
						(host, sender, e) => host.AddToOtherJobCommandOnCanExecuteChanged(sender, e));

					Menu.Insert(0, AddToolToOthersButton);
				}

				// Sets the initial Enabled state once all buttons for the chosen mode exist.
				UpdateButtonsState();
			}

			/// <summary>
			/// Only buttons created for the chosen mode are non-null, so only those are refreshed.
			/// </summary>
			void UpdateButtonsState()
			{
				if (_viewModel==null)
				{
					return;
				}
				if (AddToolToJob != null)
				{
					AddToolToJob.Enabled = _viewModel.AddToCurrentJobCommand.CanExecute(null);
				}
				if (AddToolToOthersButton != null)
				{
					AddToolToOthersButton.Enabled = _viewModel.AddToOtherJobsCommand.CanExecute(null);
				}
			}

			/// <summary>
			/// Disposes the old tabs, then creates one tab per operation in the same order, keeping
			/// Tabs index-aligned with Operations. For operations [A, B, C] with B selected,
			/// Tabs[1] is activated.
			/// </summary>
			void RegenerateTabs()
			{
				ClearTabs();
				Tabs.Clear();

				// A null view model or null list is treated as empty.
				foreach (var machiningOperationViewModel in _viewModel?.Operations ?? new BindingList<MachiningOperationViewModel>())
				{
					var tab = CreateTab(machiningOperationViewModel);
					Tabs.Add(tab);
				}

				if (Tabs.Any())
				{
					var index = _viewModel.Operations.IndexOf(_viewModel.SelectedOperation);
					Tabs[index].SwitchToThisTab();
				}
			}

			/// <summary>
			/// Detaches and disposes each tab using a copied list, under the same lock as
			/// OperationsOnListChanged. It does not remove the tabs; callers clear Tabs afterwards.
			/// </summary>
			void ClearTabs()
			{
				if (Tabs != null)
				{
					lock (Tabs)
					{
						foreach (var tab in Tabs.ToList())
						{
							tab.TabActivated -= TabActivated;
							tab.Dispose();
						}
					}
				}
			}

			/// <summary>
			/// Subscribes the model to the new tab's TabActivated so that selecting the tab updates
			/// ActiveTab.
			/// </summary>
			FeatureSequenceTabModel CreateTab(MachiningOperationViewModel machiningOperationViewModel)
			{
				var tab = new FeatureSequenceTabModel(machiningOperationViewModel, _presenter);
				WeakEventManager.SetAnyHandler<Model>(
					this,
					e => tab.TabActivated += e,
					e => tab.TabActivated -= e,
					(host, sender, e) => host.TabActivated(sender, e));
				return tab;
			}

			/// <summary>
			/// Deactivates every tab and then activates the sender, leaving exactly one tab active.
			/// The sender must be a FeatureSequenceTabModel, or the cast throws.
			/// </summary>
			void TabActivated(object sender, EventArgs e)
			{
				foreach (var model in Tabs.OfType<FeatureSequenceTabModel>())
				{
					model.IsActive = false;
				}

				var tabModel = (FeatureSequenceTabModel)sender;
				tabModel.IsActive = true;
				ActiveTab = tabModel;
			}

			/// <summary>
			/// Marshals the change to the UI thread and mirrors it by index. An ItemAdded at index
			/// 2 inserts a new tab at 2; ItemDeleted removes the tab at NewIndex; Reset rebuilds
			/// all tabs. Other change types only refresh the buttons. This relies on Tabs matching
			/// Operations index for index.
			/// </summary>
			protected virtual void OperationsOnListChanged(object sender, ListChangedEventArgs listChangedEventArgs)
			{
				TaskHelper.BeginInvokeOnUIThread(() =>
				{
					// The model may have been disposed before the queued action runs.
					if (_viewModel != null)
					{
						lock (Tabs)
						{
							if (listChangedEventArgs.ListChangedType == ListChangedType.ItemAdded)
							{
								Tabs.Insert(listChangedEventArgs.NewIndex, CreateTab(_viewModel.Operations[listChangedEventArgs.NewIndex]));
							}
							else if (listChangedEventArgs.ListChangedType == ListChangedType.ItemDeleted)
							{
								RemoveTab(Tabs[listChangedEventArgs.NewIndex]);
							}
							else if (listChangedEventArgs.ListChangedType == ListChangedType.Reset)
							{
								RegenerateTabs();
							}
							UpdateButtonsState();
						}
					}
				});
			}

			/// <summary>
			/// Completes the tab's loading task with false so anything awaiting it finishes. If the
			/// removed tab was active and other tabs remain, the first remaining tab is activated
			/// before the removed one is disposed.
			/// </summary>
			void RemoveTab(IFeatureSequenceTabModel tab)
			{
				tab.LoadingTabTableTask.TrySetResult(false);
				Tabs.Remove(tab);
				if (ActiveTab == tab && Tabs.Count > 0)
				{
					TabActivated(Tabs[0], null);
				}
				tab.Dispose();
			}
		
			/// <summary>
			/// Keeps AddToolToJob enabled only while the add-to-current-job command can execute.
			/// </summary>
			protected virtual void AddToJobCommandOnCanExecuteChanged(object sender, EventArgs eventArgs)
			{
				if (_viewModel==null)
				{
					return;
				}
				AddToolToJob.Enabled = _viewModel.AddToCurrentJobCommand.CanExecute(null); 
			}

			/// <summary>
			/// Keeps the AddTo button enabled only while the add-to-other-jobs command can execute.
			/// </summary>
			protected virtual void AddToOtherJobCommandOnCanExecuteChanged(object sender, EventArgs eventArgs)
			{
				if (_viewModel != null)
				{
					AddToolToOthersButton.Enabled = _viewModel.AddToOtherJobsCommand.CanExecute(null);
				}
			}
		 
			/// <summary>
			/// Detaches from the view model's list and commands, disposes the view model and clears
			/// the reference, then disposes all tabs.
			/// </summary>
			public void Dispose()
			{
				if (_viewModel != null)
				{
					if (_viewModel.Operations != null)
					{
						_viewModel.Operations.ListChanged -= OperationsOnListChanged;
					}
					if (_viewModel.AddToCurrentJobCommand != null)
					{
						_viewModel.AddToCurrentJobCommand.CanExecuteChanged -= AddToJobCommandOnCanExecuteChanged;
					}
					if (_viewModel.AddToolToJobCommand != null)
					{
						_viewModel.AddToolToJobCommand.CanExecuteChanged -= AddToOtherJobCommandOnCanExecuteChanged;
					}
					Logger.Log.Info("FeatureSequencePagePresenter.Model.Dispose");
					_viewModel.Dispose();
					_viewModel = null;
				}
				ClearTabs();
			}

			/// <summary>
			/// Exposes the sequence view model as the data-access view model that
			/// IModelWithDalViewModel requires.
			/// </summary>
			public IAsyncEnabledViewModel DalViewModel => this.ViewModel;
		}
	}
}
