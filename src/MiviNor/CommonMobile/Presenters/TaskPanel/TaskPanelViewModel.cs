/*
 * Drives a mobile task bar of seven buttons: it builds their view models once, then keeps each
 * button's highlight and visibility in step with the screen being shown. Titles, images,
 * visibility and submenus come from menu-bar tiles handed out by the activity's task menu bar
 * controller, and each tile is fetched on first use and cached in a field. When a screen model
 * finishes calculating, the hub handler stores it unless it is an overlay, classifies it by
 * runtime type into the job, search, tool-assembly, cart, home and shop selections, raises change
 * notifications and asks the UI thread to redraw through RedrawButtons. Separate cart-update
 * events only refresh the cart button's title and visibility, and they redraw only when one of
 * those changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Media;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.ECommerce;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob;
using MiviNor.CommonMobile.Presenters.Machines;
using MiviNor.CommonMobile.Presenters.MyShop;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.QuickSearch;
using MiviNor.CommonMobile.Presenters.StartScreen;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.CommonMobile.Stubs;
using MiviNor.Data;
using MiviNor.Data.ProductTree;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContracts;
using MiviNor.DataContracts.MachiningFeature;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.MobilePresenters;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.Events;
using MiviNor.MobilePresenters.Presenters.ECommerce;
using MiviNor.MobilePresenters.Presenters.IndustrySolutions;
using MachiningNumericDefaultValue = MiviNor.Data.MachiningNumericDefaultValue;
using MachiningFeaturePropertyGroupOfProperties = MiviNor.Data.MachiningFeaturePropertyGroupOfProperties;

namespace MiviNor.CommonMobile.Presenters.TaskPanel
{
    /// <summary>
    /// Maintains state information (combination of modelview and mode properties) by which we can decide to display the UI and the User Interaction Object
    /// </summary>
    public class TaskPanelViewModel : Model
    {
        #region Fields

        /// <summary>
        /// Single source for the user, the activity whose task menu bar is cast below, navigation
        /// commands, the loading indicator and the dependency container.
        /// </summary>
        private readonly IWorkflowAggregator _workflowAggregator;

        /// <summary>
        /// Last screen model accepted by NewScreenModelCalculatedHandler. Product detail views and
        /// popup cart models are never stored, so the highlight stays on the screen beneath them.
        /// IsShoppingCartSelected reads it through type checks.
        /// </summary>
        private IModel _model;

        /// <summary>
        /// Reset to false on every accepted screen change, and set true only when that screen is
        /// the job edit tab for the user's current job.
        /// </summary>
        private bool _isInEditCurrentJobScreen;

        /// <summary>
        /// Stays false until UpdateShoppingCartMenu has run once, so the first fill of the cart
        /// title never requests a scroll to the cart button.
        /// </summary>
        private bool _updatedOnce;

        /// <summary>
        /// Subtitle seen on the previous UpdateShoppingCartMenu call. Comparing against it detects
        /// a subtitle that has really changed.
        /// </summary>
        private string _lastSubtitle;

        #endregion

        #region Properties

        /// <summary>
        /// Reads through the aggregator on every access, so it always reflects the aggregator's
        /// current user rather than one captured at construction.
        /// </summary>
        private IUser User { get { return _workflowAggregator.User; } }


        /// <summary>
        /// Each button property is assigned once in the constructor and also placed in Buttons.
        /// Reassigning a property later would not update that list.
        /// </summary>
        public TaskPanelButtonViewModel HomeButton
        {
            get;
            set;
        }

        public TaskPanelButtonViewModel JobButton
        {
            get;
            set;
        }

        public TaskPanelButtonViewModel SearchButton
        {
            get;
            set;
        }

        public TaskPanelButtonViewModel ToolAssemblyButton
        {
            get;
            set;
        }

        public TaskPanelButtonViewModel SupportButton
        {
            get;
            set;
        }

        public TaskPanelButtonViewModel ShoppingCartButton
        {
            get; set;
        }


        public TaskPanelButtonViewModel MyShopButton
        {
            get;
            set;
        }


        #endregion

        /// <summary>
        /// Creates and caches database information for the buttons
        /// </summary>
        protected TaskMenuBarController TaskMenuBarController
        {


            get
            {
                // Hard cast evaluated on every access. It throws InvalidCastException if the
                // activity's task menu bar is not a TaskMenuBarController. The tile properties
                // below cache what they take from it.
                return (TaskMenuBarController)_workflowAggregator.Activity.TaskMenuBar;
            }
        }

        /// <summary>
        /// Order is fixed by the constructor: Home, Job, MyShop, Search, ToolAssembly,
        /// ShoppingCart, Support. ScrollToButtonIndex indexes into this list, so the cart button is
        /// at index 5.
        /// </summary>
        public List<TaskPanelButtonViewModel> Buttons { get; private set; }

        /// <summary>
        /// Both hub handlers raise this through TaskHelper.BeginInvokeOnUIThread, so subscribers
        /// run on the UI thread rather than on the thread that published the event.
        /// </summary>
        public event Action RedrawButtons;
        protected virtual void OnRedrawButtons()
        {
            // Copying to a local means a subscriber removed between the null check and the call
            // cannot cause a null invocation.
            var handler = RedrawButtons;
            if (handler != null) handler();
        }

        //Runtime creation allows more customization of Menu Items
       public TaskPanelViewModel(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
            
            // Hub handlers are registered here. They marshal their redraw onto the UI thread,
            // because the hub may publish on any thread.
            EventAggregator.Hub.Subscribe<NewScreenModelCalculationCompleteEvent>(NewScreenModelCalculatedHandler);
            EventAggregator.Hub.Subscribe<OnShoppingCartUpdatedEvent>(OnShoppingCartUpdated);

            // Home uses a Command instead of a submenu. It starts selected, so the bar has a
            // highlight before any screen event arrives.
            HomeButton = new TaskPanelButtonViewModel()
            {
                Title = Resource.Home,
                Image = ((ImageSource)StaticImageResource.TaskMenuBarHome).Url,
                Command = () => _workflowAggregator.ShowStartScreen(true),
                IsSelected = true
            };
            // Reading the Job tile's name and image here fetches and caches that tile during
            // construction. Every time the submenu is requested, the tile's click command runs
            // first and its menu items are converted afterwards.
            JobButton = new TaskPanelButtonViewModel()
            {
                Title = JobBarButtonDALViewModel.Name,
                Image = JobBarButtonDALViewModel.Image.Url,
                IsVisible = true,
                GetSubmenuItems = () =>
                    {
                        JobBarButtonDALViewModel.ClickedCommand.Execute(null);
                        return JobBarButtonDALViewModel.MenuItems.ShowMenuItems(_workflowAggregator, true);
                    }
            };
            // Search builds its submenu through GetSearchToolsSubmenu, which replaces the default
            // action for four known item ids.
            SearchButton = new TaskPanelButtonViewModel()
            {
                Title = Resource.Search,
                Image = ((ImageSource)StaticImageResource.TaskMenuBarSearch).Url,
                GetSubmenuItems = GetSearchToolsSubmenu
            };


            // Hidden at first. NewScreenModelCalculatedHandler later copies the tile's Visible
            // flag into IsVisible. The title comes from resources, not from the tile.
            ToolAssemblyButton = new TaskPanelButtonViewModel()
            {
                Title = Resource.ToolAssembly,
                Image = ToolAssemblyBarButtonDALViewModel.Image.Url,
                GetSubmenuItems = () =>
                    {
                        ToolAssemblyBarButtonDALViewModel.ClickedCommand.Execute(null);
                        return ToolAssemblyBarButtonDALViewModel.MenuItems.ShowMenuItems(_workflowAggregator, true);
                    },
                IsVisible = false
            };

            // Always visible. NewScreenModelCalculatedHandler clears its selection on every screen
            // change, so it is never highlighted.
            SupportButton = new TaskPanelButtonViewModel()
            {
                Title = SupportButtonDALViewModel.Name,
                Image = SupportButtonDALViewModel.Image.Url,
                IsVisible = true,
                GetSubmenuItems = () =>
                    {
                        SupportButtonDALViewModel.ClickedCommand.Execute(null);
                        return SupportButtonDALViewModel.MenuItems.ShowMenuItems(_workflowAggregator, true);
                    }
            };

            // MyShop runs the tile's click command on a long-running task and passes that task to
            // StartLoading together with the loading message.
            MyShopButton = new TaskPanelButtonViewModel()
            {
                Title = MyShopButtonDALViewModel.Name,
                Image = MyShopButtonDALViewModel.Image.Url,
                Command = () =>
                    {
                        // The click command runs off the UI thread here, unlike the submenu
                        // buttons, which run their click commands synchronously.
                        _workflowAggregator.StartLoading(TaskHelper.StartNewLongRunning(() => MyShopButtonDALViewModel.ClickedCommand.Execute(null)), Resource.LoadingData);
                    },
                IsVisible = true
            };

            // Hidden at first. UpdateShoppingCartMenu is the only place that changes its
            // visibility and title, which is the tile name plus an optional subtitle line.
            ShoppingCartButton = new TaskPanelButtonViewModel()
            {
                Title = Resource.ShoppingCart,
                Image = ((ImageSource)StaticImageResource.TaskMenuBarShoppingCart).Url,
                GetSubmenuItems = () =>
                    {
                        ShoppingCartBarButtonDALViewModel.ClickedCommand.Execute(null);
                        return ShoppingCartBarButtonDALViewModel.MenuItems.ShowMenuItems(_workflowAggregator, true);
                    },
                IsVisible = false
            };

            // The list order sets the bar order and the indexes used by ScrollToButtonIndex.
            Buttons = new List<TaskPanelButtonViewModel>{HomeButton, JobButton, MyShopButton, SearchButton, ToolAssemblyButton, ShoppingCartButton, SupportButton};
            // -1 means no scroll has been requested. Only UpdateShoppingCartMenu sets another
            // value, and nothing in this class resets it to -1.
            ScrollToButtonIndex = -1;
        }

        /// <summary>
        /// Builds a four-row, two-column spreadsheet. Each row holds a label cell and a decimal
        /// cell with the values 1, 2 and 3, and the fourth row holds a null decimal.
        /// </summary>
        public SpreadSheetModel CreateTestSpreadsheet()
        {
            const int row1 = 1;
            const int row2 = 2;
            const int row3 = 3;

            decimal? value1 = row1;
            decimal? value2 = row2;
            decimal? value3 = row3;
            decimal? nullableInt = default(decimal?);

            int result = 0;

            SpreadSheetModel testSpreadsheet =
                new SpreadSheetModel(new List<SpreadSheetRow>
                                     {
                                         new SpreadSheetRow()
                                         {
                                             Columns = new List<ISpreadSheetCellModel>
                                                       {
                                                           new StringCellModel("row1"),
                                                           new StringCellModel(value1)
                                                       },
                                         },
                                         new SpreadSheetRow()
                                         {
                                             Columns = new List<ISpreadSheetCellModel>
                                                       {
                                                           new StringCellModel("row2"),
                                                           new StringCellModel(value2)
                                                       },
                                         },
                                         new SpreadSheetRow()
                                         {
                                             Columns = new List<ISpreadSheetCellModel>
                                                       {
                                                           new StringCellModel("row3"),
                                                           new StringCellModel(value3)
                                                       },
                                         },
                                          new SpreadSheetRow()
                                         {
                                             Columns = new List<ISpreadSheetCellModel>
                                                       {
                                                           new StringCellModel("row4"),
                                                           new StringCellModel(nullableInt)
                                                       },
                                         },
                                     });

            // Headers2 is cleared first, so only the two headers added next remain in it.
            testSpreadsheet.Headers2.Clear();

            // The post-increment on result yields 0 and then 1, giving H1 column index 0 and H2
            // column index 1, which match the label and value positions.
            testSpreadsheet.Headers2.Add(new SpreadSheetHeader(testSpreadsheet, "H1", result++, true, ColumnDataType.String));
            testSpreadsheet.Headers2.Add(new SpreadSheetHeader(testSpreadsheet, "H2", result++, true, ColumnDataType.Numeric));

            // The plain Headers list gets the same two names, so both header lists describe two
            // columns.
            testSpreadsheet.Headers.Add("H1");
            testSpreadsheet.Headers.Add("H2");

            testSpreadsheet.UseHeaders2 = true;

            return testSpreadsheet;

        }

        private static ProceedToCheckoutMobileViewModel CreateProceedToCheckoutMobileViewModel(IWorkflowAggregator workflowAggregator)
        {
            var model = workflowAggregator.Container.Resolve<ProceedToCheckoutMobileViewModel>();
            model.Title = Resource.SelectYourCheckoutMethod;
            model.Menu = new List<ButtonWithImageModel>
                         {
                             new ButtonWithImageModel("/Icons/FromDesktop/plus.png", Resource.ReturnToShoppingCart)
                             {
                                 Enabled = true
                             }
                         };

            model.Items = new List<ImageCellModel>
                          {
                              new ImageCellModel("/Icons/FromDesktop/shipping_account.png")
                              {
                                  Value = "Go through a distributor:",
                                  Tooltip = "122211"
                              },
                              new ImageCellModel("/Icons/FromDesktop/shipping_account.png")
                              {
                                  Value = "Use your Soltetor account:",
                                  Tooltip = "122211 as fasdf asdf asdf asdf asdf asdf asdfadsf as"
                              },
                              new ImageCellModel("/Icons/FromDesktop/plus.png")
                              {
                                  Value = "Add a new purchasing account for additional checkout options",
                                  Tooltip = "122211",
                              },
                              new ImageCellModel("/Icons/FromDesktop/shipping_account.png")
                              {
                                  Value = "Go through a distributor:",
                                  Tooltip = "122211"
                              },
                              new ImageCellModel("/Icons/FromDesktop/shipping_account.png")
                              {
                                  Value = "Go through a distributor:",
                                  Tooltip = "122211"
                              },
                              new ImageCellModel("/Icons/FromDesktop/shipping_account.png")
                              {
                                  Value = "Go through a distributor:",
                                  Tooltip = "122211"
                              }
                          };

            return model;
        }

        private FeatureSequencePagePresenter.Model CreateDemoFeatureSequencePageModel()
        {
            var tabs = new BindingList<IFeatureSequenceTabModel>();

            var tabSpreadsheet = new SpreadSheetModel(new List<SpreadSheetRow>
                                                      {
                                                          new SpreadSheetRow()
                                                          {
                                                              Columns = new List<ISpreadSheetCellModel>
                                                                        {
                                                                            new MachiningSelectionCellModelStub(DropDownState.Expanded),
                                                                            new StringCellModel("s2")
                                                                        },
                                                              ChildRows = new List<SpreadSheetRow>
                                                                          {
                                                                              new SpreadSheetRow()
                                                                              {
                                                                                  Columns = new List<ISpreadSheetCellModel>
                                                                                            {
                                                                                                new StringCellModel(""),
                                                                                                new StringCellModel("qweqweqwe")
                                                                                            }
                                                                              }
                                                                          }
                                                          }
                                                      })
                                  {
                                      Headers = new[]
                                                {
                                                    "h1", "h2"
                                                }
                                  };

            tabSpreadsheet.AllRowsIncludingHidden.AddRange(tabSpreadsheet.AllRowsIncludingHidden[0].ChildRows);
            tabSpreadsheet.RefreshVisibleRows();

            tabs.Add(new FeatureSequenceTabModelStub(tabs)
                     {
                         Header = "tab1",
                         Description = "qwe",
                         IsActive = true,
                         LoadingTask = System.Threading.Tasks.Task.Factory.StartNew(() => System.Threading.Thread.Sleep(2000)),
                         AlternativeChoicesButtonText = "Alternative!!",
                         SpreadSheet = tabSpreadsheet
                     });

            tabs.Add(new FeatureSequenceTabModelStub(tabs)
                     {
                         Header = "tab2",
                         Description = "qwe12",
                         AlternativeChoicesButtonText = "asdasdasd",
                         SpreadSheet = new SpreadSheetModel(new List<SpreadSheetRow>
                                                            {
                                                                new SpreadSheetRow()
                                                                {
                                                                    Columns = new List<ISpreadSheetCellModel>
                                                                              {
                                                                                  new StringCellModel("b1"),
                                                                                  new StringCellModel("b2"),
                                                                                  new ImageCellModel("/Icons/FromDesktop/details.png"),
                                                                                  new ImageCellModel("/Icons/FromDesktop/details.png")
                                                                              }
                                                                }
                                                            })
                                     {
                                         Headers = new[]
                                                   {
                                                       "h3",
                                                       "h4",
                                                       "Image",
                                                       "Detail asdasdasdasdas"
                                                   }
                                     }
                     });

            var model = new FeatureSequencePagePresenter.Model(null, null, null)
                        {
                            Description = "AAAasdf asdfkhasdlkf hasdlkf hasldkf",
                            Header = "Sequence 1@",
                            AddToolToJob = new ButtonWithImageModel("", "Button!", () => TaskHelper.CompletedTask)
                                           {
                                               Enabled = true
                                           },
                            Tabs = tabs
                        };

            return model;
        }


        private FeaturePagePresenter.Model CreateDemoFeaturePageModel()
        {
            const int dps = 1;
            const int dpt = 3;
            const int dpuhl = 100;

            var model = new FeaturePageViewModel
                        {
                            CuttingOptionsGroups = new List<FeaturePagePropertyGroup>
                                                   {
                                                       new FeaturePagePropertyGroup
                                                       {
                                                           Title = "Mandatory",
                                                           Properties = new BindingList<IFeaturePagePropertyBase>
                                                                        {
                                                                            new NumericFeaturePagePropertyWithTolerance(new MachiningFeatureNumericPropertyViewModel(
                                                                                new MachiningFeatureNumericPropertyExt
                                                                                {
                                                                                    Caption = "Numeric with tolerance",
                                                                                    DefaultValue = new MachiningNumericDefaultValue
                                                                                                   {
                                                                                                       Value = dps
                                                                                                   },
                                                                                    ShortDescription = "asd",
                                                                                    Tolerance = new MachiningNumericTolerance
                                                                                                {
                                                                                                    HighTolerance = dps,
                                                                                                    LowTolerance = dpt
                                                                                                },
                                                                                    ValidRange = new MachiningNumericRange
                                                                                                 {
                                                                                                     HighRangeLimit = dpuhl,
                                                                                                     LowRangeLimit = dps
                                                                                                 }
                                                                                }))

                                                                            ,
                                                                            new NumericFeaturePageProperty(new MachiningFeatureNumericPropertyViewModel(
                                                                                new MachiningFeatureNumericPropertyExt
                                                                                {
                                                                                    Caption = "Numeric",
                                                                                    DefaultValue = new MachiningNumericDefaultValue
                                                                                                   {
                                                                                                       Value = dps
                                                                                                   },
                                                                                    ShortDescription = "qweqweqwew",
                                                                                    Tolerance = new MachiningNumericTolerance
                                                                                                {
                                                                                                    HighTolerance = dps,
                                                                                                    LowTolerance = dpt
                                                                                                },
                                                                                    ValidRange = new MachiningNumericRange
                                                                                                 {
                                                                                                     HighRangeLimit = dpuhl,
                                                                                                     LowRangeLimit = dps
                                                                                                 }
                                                                                })),
                                                                            new ComboboxFeaturePageProperty(new MachiningFeatureMultiValuePropertyViewModel(new MachiningFeatureMultiValuePropertyExt("&", "Combobox", dps, 123, "Description 2", new List<IMachiningFeatureEnumItem>
                                                                                {
                                                                                    new MachiningFeatureEnumItem(1, "First value"),
                                                                                    new MachiningFeatureEnumItem(2, "Second value")
                                                                                }, true, 1, false))
                                                                            
                                                                            )
                                                                        }
                                                       },
                                                       new FeaturePagePropertyGroup
                                                       {
                                                           Title = "Optional",
                                                           Properties = new BindingList<IFeaturePagePropertyBase>()
                                                       }
                                                   }
                        };

            return new FeaturePagePresenter.Model()
                   {
                       ContinueButton = new ButtonWithImageModel("", "tst"),
                       LoadingMessage = "zxc",
                       Units = Units.ENGLISH,
                       CalculatedModel = TaskHelper.FromResult(model)
                   };
        }

        private RankingPropertiesViewModel CreateDemoRankingProperties()
        {
            const int dps = 3;
            const int dpt = 10;

            IJob job = _workflowAggregator.User.AddTempJob();
            IToolAssembly ta = job.AddTempToolAssembly();

            _workflowAggregator.User.CurrentJob = job;
            _workflowAggregator.User.CurrentJob.CurrentToolAssembly = ta;

            var model = new RankingPropertiesViewModel(_workflowAggregator.ApplicationContext);
            model.Initialize(ta, new RankingPropertiesSourceInfo(new ItemsSourceInfo(1, (Brand)2, 10, "asd"), new ToolsSourceInfoAndGroupedFilters(new IToolsSourceInfo[0], new GroupedFilters())));

            model.SetRankingPropertyGroups(new List<MachiningFeatureGroupOfPropertiesViewModel>
                                           {
                                               new MachiningFeatureGroupOfPropertiesViewModel(new MachiningFeaturePropertyGroupOfProperties
                                                                                              {
                                                                                                  FeaturePropertyGroupName = "Mandatory",
                                                                                                  FeatureProperties = new List<IMachiningFeatureProperty>
                                                                                                                      {
                                                                                                                          new MachiningFeatureNumericProperty
                                                                                                                          {
                                                                                                                              Caption = "tst askjdf aksdjh alksdhf aklsdh flaksdhf alsdh f asdfasd",
                                                                                                                              DefaultValue = new MachiningNumericDefaultValue
                                                                                                                                             {
                                                                                                                                                 Value = dps
                                                                                                                                             },
                                                                                                                              ValidRange = new MachiningNumericRange
                                                                                                                                           {
                                                                                                                                               IsHighRangeInclusive = true,
                                                                                                                                               IsLowRangeInclusive = true,
                                                                                                                                               LowRangeLimit = 0,
                                                                                                                                               HighRangeLimit = dpt
                                                                                                                                           }
                                                                                                                          },

                                                                                                                          new MachiningFeatureMaterialProperty("A", "Material Info", 1, 1, "asd",
                                                                                                                                                               new List<IMaterialInfo>
                                                                                                                                                               {
                                                                                                                                                                   new MaterialInfo("A", "q"),
                                                                                                                                                                   new MaterialInfo("B", "w")
                                                                                                                                                               })
                                                                                                                      }
                                                                                              })
                                               
                                           });

            return model;
        }

        /// <summary>
        /// Redraws only when UpdateShoppingCartMenu reports that the cart button's visibility or
        /// title changed. Otherwise the event leaves the bar untouched.
        /// </summary>
        private void OnShoppingCartUpdated(OnShoppingCartUpdatedEvent obj)
        {

            if(UpdateShoppingCartMenu())
                 TaskHelper.BeginInvokeOnUIThread(OnRedrawButtons);
        }

        /// <summary>
        /// Recomputes every selection flag from the new screen model and always ends by requesting
        /// a redraw, unless the model is an overlay or reading it throws.
        /// </summary>
        private void NewScreenModelCalculatedHandler(NewScreenModelCalculationCompleteEvent obj)
        {
            try
            {
                // If reading the event throws, for example because obj is null, the catch returns
                // early with _model and all flags unchanged.
                var content = obj.Content;

                // A product details view is an overlay, so returning here keeps the highlight on
                // whatever screen was showing before it.
                var productViewModel = content as ProductViewModel;
                if (productViewModel != null && productViewModel.IsDetailsView)
                    return;

                // A popup cart is skipped for the same reason, so the cart button is not
                // highlighted for a popup.
                var shoppingCartModel = content as ShoppingCartPresenter.Model;
                if (shoppingCartModel != null && shoppingCartModel.IsPopup)
                    return;

                _model = obj.Content;
            }
            catch (Exception)
            {
                return;
            }

            // This check dereferences Job without a null test, so an edit tab model must carry a
            // job.
            var jobsPresenter = _model as EditJobTabPresenter.Model;
            _isInEditCurrentJobScreen = false;
            if (jobsPresenter != null)
            {
                _isInEditCurrentJobScreen = jobsPresenter.Job.IsCurrent;
            }

            //Which model view sets the selection/spotlight on the toolbar for the member variable model...  ...

            IsJobsSelected = _model is EditJobTabPresenter.Model ||
                    _model is ListJobsPresenter.Model ||
                    _model is AssemblySummaryMobileViewModel ||
                    _model is JobDetailsMobileViewModel ||
                    _model is EditPresenterViewModel;

            // Only the user preferences screen sets IsGeneralSelected.
            IsGeneralSelected = _model is UserPreferencesMobileViewModel;

            // The tree, product, quick search, feature page, feature sequence and industry
            // template screens all count as search.
            IsSearchSelected = _model is TreeViewModel
                       || _model is ProductViewModel
                       || _model is QuickSearchMobileViewModel
                       || _model is TreeViewCalculatedModel
                       || _model is FeaturePageViewModel
                       || _model is FeatureSequencePagePresenter.Model
                       || _model is IndustrySolutionsJobTemplatesPresenter.Model;

            // An edit presenter whose job does not update history navigation is reclassified from
            // jobs to search, which overrides the job flag set just above.
            var editPresenterViewModel = _model as EditPresenterViewModel;
            if (editPresenterViewModel != null && !editPresenterViewModel.Job.UpdateHistoryNavigation)
            {
                IsSearchSelected = true;
                IsJobsSelected = false;
            }

            // The tool-assembly selection comes from the tile's own IsSelected flag, not from the
            // model type, and it wins over search. For example, a product view shown while the
            // tile is selected leaves search false and tool assembly true. The job flag is not
            // cleared, so jobs and tool assembly can both be true.
            IsToolAssemblySelected = ToolAssemblyBarButtonDALViewModel.IsSelected;
            if (IsToolAssemblySelected)
                IsSearchSelected = false;
            // The flag properties are plain auto-properties, so the notifications are raised here
            // by name after all of them are final.
            RaisePropertyChanged("IsToolAssemblyButtonVisible");
            RaisePropertyChanged("IsGeneralSelected");
            RaisePropertyChanged("IsSearchSelected");
            RaisePropertyChanged("IsJobsSelected");
            RaisePropertyChanged("IsToolAssemblySelected");
            RaisePropertyChanged("IsUserPreferencesSelected");
            RaisePropertyChanged("IsUserPreferencesButtonVisible");

            // Copies the computed flags onto the button view models. Home is selected only for the
            // start screen, and Support is always cleared.
            JobButton.IsSelected = IsJobsSelected;
            HomeButton.IsSelected = _model is StartScreenPresenter.Model;
            SearchButton.IsSelected = IsSearchSelected;
            ToolAssemblyButton.IsSelected = IsToolAssemblySelected;
            SupportButton.IsSelected = false;
            ShoppingCartButton.IsSelected = IsShoppingCartSelected;
            // My shop is highlighted for the shop screen and for the machine editing screen.
            MyShopButton.IsSelected =
                _model is MyShopMobileViewModel || _model is EditMachineViewModel;
            // Visibility is refreshed from the tile on every accepted screen change.
            ToolAssemblyButton.IsVisible = IsToolAssemblyButtonVisible;

            // The return value is ignored here because a redraw is requested unconditionally on
            // the next line.
            UpdateShoppingCartMenu();

            TaskHelper.BeginInvokeOnUIThread(OnRedrawButtons);
        }

        #region Binding

        /// <summary>
        /// True when any brand in ClientBranding matches that Brand value. It is evaluated on each
        /// access and raises no change notification.
        /// </summary>
        public bool IsMyWorkholdingsButtonVisible { get { return ClientBranding.Instance.Brands.Any(b => b.Brand == Brand.Selvinex); } }

        /// <summary>
        /// Index into Buttons that the view should scroll to, or -1 for none.
        /// </summary>
        public int ScrollToButtonIndex { get; set; }

        /// <summary>
        /// Builds the cart title from the tile name, adding the subtitle on a new line when it is
        /// not empty. For example, name A with subtitle B gives A, a newline, then B, while an
        /// empty subtitle gives just A. Returns true only when this changed the button's visibility
        /// or title.
        /// </summary>
        private bool UpdateShoppingCartMenu()
        {
            bool updated = false;

            string name = ShoppingCartBarButtonDALViewModel.Name;
            string subTitle = ShoppingCartBarButtonDALViewModel.SubTitle;
            if (!string.IsNullOrEmpty(subTitle))
            {
                name += Environment.NewLine + subTitle;
            }

            // Because the subtitle is part of the title, any subtitle change also changes the
            // title and enters this branch.
            if (ShoppingCartButton.IsVisible != ShoppingCartBarButtonDALViewModel.Visible ||
                ShoppingCartButton.Title != name)
            {
                ShoppingCartButton.IsVisible = ShoppingCartBarButtonDALViewModel.Visible;
                ShoppingCartButton.Title = name;
                // A scroll is requested only after the first call, and only for a non-empty
                // subtitle that differs from the last one seen. Trace: a first call with B does
                // not scroll, a later change from B to C scrolls to index 5, and a change from C
                // to empty updates the title without scrolling.
                if (_updatedOnce && !string.IsNullOrEmpty(subTitle) && subTitle != _lastSubtitle)
                {
                    ScrollToButtonIndex = Buttons.IndexOf(ShoppingCartButton);
                }
                updated = true;
            }

            // Both values are recorded on every call, even when nothing changed, so _lastSubtitle
            // always holds the most recent subtitle.
            _updatedOnce = true;
            _lastSubtitle = subTitle;

            return updated;
        }

        /// <summary>
        /// A cart presenter counts unless it is a popup. The other cart-related screens (no-order
        /// cart, quote request, cart management, checkout) always count.
        /// </summary>
        public bool IsShoppingCartSelected
        {
            get
            {
                var model = _model as ShoppingCartPresenter.Model;

                if (model != null)
                    return !model.IsPopup;

                return _model is NoOrderShoppingCartMobileViewModel ||
                       _model is RequestQuoteWithoutSoltetorMobileViewModel ||
                       _model is CartManagementMobileViewModel ||
                       _model is ProceedToCheckoutMobileViewModel;
            }
        }


        /// <summary>
        /// Plain auto-properties written by NewScreenModelCalculatedHandler. Setting them raises no
        /// notification by itself, so that handler raises the notifications explicitly.
        /// </summary>
        public bool IsGeneralSelected { get; set; }
        public bool IsSearchSelected { get; set; }
        public bool IsJobsSelected { get; set; }
        public bool IsToolAssemblySelected { get; set; }

        /// <summary>
        /// Reads User.IsGuest on each access, so the menu reflects the current login state when it
        /// is built.
        /// </summary>
        private bool IsGuest { get { return User.IsGuest; } }

        #endregion

        #region TaskMenuBar DAL related



        /// <summary>
        /// Tile caches filled lazily by the properties below. Once set, a field is never fetched
        /// again, so a later tile replacement in the controller would not be seen here.
        /// </summary>
        private MenuBarItemViewModel _toolAssemblyBarButtonDALViewModel;
        private MenuBarItemViewModel _shoppingCartBarButtonDALViewModel;
        private MenuBarItemViewModel _myShopButtonDALViewModel;
        private MenuBarItemViewModel _supportButtonDALViewModel;
        private MenuBarItemViewModel _jobBarButtonDALViewModel;
        private MenuBarItemViewModel _searchBarButtonDALViewModel;

        private MenuBarItemViewModel ToolAssemblyBarButtonDALViewModel
        {
            get
            {
                // The ?? operator with assignment fetches the tile on first access only. Every
                // later access returns the cached instance.
                return _toolAssemblyBarButtonDALViewModel ?? (_toolAssemblyBarButtonDALViewModel = TaskMenuBarController.__toolAssemblyMenuController.GetMenuBarTile());
            }
        }

        private MenuBarItemViewModel ShoppingCartBarButtonDALViewModel
        {
            get
            {
                return _shoppingCartBarButtonDALViewModel ?? (_shoppingCartBarButtonDALViewModel = TaskMenuBarController.__shoppingCartMenuBarController.GetMenuBarTile());
            }
        }

        private MenuBarItemViewModel MyShopButtonDALViewModel
        {
            get
            {
                // The MyShop tile is read from a controller field rather than from a
                // GetMenuBarTile call.
                return _myShopButtonDALViewModel ?? (_myShopButtonDALViewModel = TaskMenuBarController._myShopButtonItem);
            }
        }

        private MenuBarItemViewModel SupportButtonDALViewModel
        {
            get
            {
                return _supportButtonDALViewModel ?? (_supportButtonDALViewModel = TaskMenuBarController.__supportController.GetMenuBarTile());
            }
        }

        private MenuBarItemViewModel JobBarButtonDALViewModel
        {
            get
            {
                return _jobBarButtonDALViewModel ?? (_jobBarButtonDALViewModel = TaskMenuBarController.__jobMenuBarController.GetMenuBarTile());
            }
        }

        private MenuBarItemViewModel SearchBarButtonDALViewModel
        {
            get
            {
                return _searchBarButtonDALViewModel ?? (_searchBarButtonDALViewModel = TaskMenuBarController.__searchToolsController.GetMenuBarTile());
            }
        }

        /// <summary>
        /// Read live from the cached tile each time. The handler copies it onto
        /// ToolAssemblyButton.IsVisible on each screen change.
        /// </summary>
        public bool IsToolAssemblyButtonVisible
        {
            get { return ToolAssemblyBarButtonDALViewModel.Visible; }
        }

        /// <summary>
        /// A guest gets one item, My Account in a disabled state. A signed-in user gets My Account
        /// enabled plus Log Out. The guest check is read each time the menu is built.
        /// </summary>
        public List<TaskPanelSubmenuItem> GetGeneralSubmenu()
        {
            var submenu = new List<TaskPanelSubmenuItem>
                          {
                              new TaskPanelSubmenuItem(Resource.MyAccount, "/Icons/FromDesktop/userpreferences.png", sender => _workflowAggregator.ShowUserPreferencesScreen())
                              {
                                  Disabled = IsGuest
                              }
                          };

            if (!IsGuest)
            {
            submenu.Add(new TaskPanelSubmenuItem(Resource.LogOut, "/Icons/FromDesktop/Sign_Out.png", sender => _workflowAggregator.SignOut()));
            }


            return submenu;
        }

        /// <summary>
        /// Delegates to the aggregator's tree root page and returns its task, so callers can await
        /// the navigation.
        /// </summary>
        private System.Threading.Tasks.Task ShowTreeForCurrentJob()
        {
            return _workflowAggregator.ShowTreeRootPage();
        }

        /// <summary>
        /// Calls the search tile's Clicked with the tile itself before listing its items, then
        /// builds one submenu item per visible item in the tile's order. Each item's default action
        /// runs its SelectedCommand with that item.
        /// </summary>
        public List<TaskPanelSubmenuItem> GetSearchToolsSubmenu()
        {
            SearchBarButtonDALViewModel.Clicked(SearchBarButtonDALViewModel);

            var submenu = new List<TaskPanelSubmenuItem>();
            foreach (var item in SearchBarButtonDALViewModel.MenuItems.Where(x => x.Visible))
            {
                // The local copy gives each lambda its own item, whatever capture rule the foreach
                // variable follows.
                var subItem = item;
                var menuItem = new TaskPanelSubmenuItem(subItem.Name, subItem.Image.Url, x => subItem.SelectedCommand.Execute(subItem));

                // Ids are compared exactly and case-sensitively. These four ids get direct
                // aggregator navigation in place of the default command, and any other id keeps
                // the default.
                if (subItem.UniqueId == "SearchByProductFamilyId")
                {
                    menuItem.Action = sender => ShowTreeForCurrentJob();
                }
                else if (subItem.UniqueId == "SearchWithTheToolAdvisorId")
                {
                    menuItem.Action = sender => _workflowAggregator.ShowToolAdvisorRoot();
                }
                else if (subItem.UniqueId == "QuickSearchId")
                {
                    menuItem.Action = sender => _workflowAggregator.ShowQuickSearch();
                }
                else if (subItem.UniqueId == "SearchByIndustryId")
                {
                    menuItem.Action = sender => _workflowAggregator.ShowIndustrySolutions();
                }
                
                submenu.Add(menuItem);
            }

            return submenu;
        }

        #endregion
    }
}
