/*
 * Turns an order collection model into a mobile spreadsheet and a menu of command buttons.
 * Initialize stores the collection model, subscribes to its property changes and builds the grid.
 * It then creates the buttons, whose visibility depends on the selected tab. The grid generator
 * and its checkbox selector are built once and cached in fields, and later Orders changes reuse
 * them to rebuild rows. Property-change notifications from the collection model rebuild the grid,
 * update the edit caption, sync the selection, scroll once and refresh button enablement from each
 * command's CanExecute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;

namespace MiviNor.CommonMobile.Presenters.MyShop
{
    public class OrderCollectionMobileViewModel : ListJobsModelBase<OrderCollectionViewModel>
    {
        #region Properties

        /// <summary>
        /// Filled through the out parameter when the generator is first built in UpdateSpreadSheet,
        /// and used to mirror SelectedOrder into the checkbox column; Close sets it back to null.
        /// </summary>
        private CheckboxCellTemplateSelector<OrderViewModel> _chekboxCellTemplateSelector;
        /// <summary>
        /// Set after the first scroll to a non-null SelectedOrder, so later selection changes don't
        /// move the grid again.
        /// </summary>
        private bool _firstScroll;
        /// <summary>
        /// Built lazily on the first UpdateSpreadSheet call that finds Orders, then reused, so the
        /// column set reflects SelectedTab as it was at that first build.
        /// </summary>
        private SpreadsheetFromDalModelCreator<OrderViewModel> _spreadsheetGenerator;

        /// <summary>
        /// Each button is created in Initialize; its Visible flag comes from the tab at that time,
        /// and UpdateButtons sets its Enabled flag.
        /// </summary>
        public ButtonWithImageModel RenameButton { get; set; }
        public ButtonWithImageModel OrdersEditBtn { get; set; }
        public ButtonWithImageModel OrdersDeleteBtn { get; set; }
        public ButtonWithImageModel OrdersDetailsBtn { get; set; }
        public ButtonWithImageModel OrdersSendQuotePDFBtn { get; set; }
        public ButtonWithImageModel OrdersExportBtn { get; set; }
        public ButtonWithImageModel OrdersSendCartBtn { get; set; }
        public ButtonWithImageModel OrdersMergeCartBtn { get; set; }
        public ButtonWithImageModel OrdersCopyToNewCartBtn { get; set; }
        public ButtonWithImageModel OrdersSplitCartBtn { get; set; }
        #endregion

        #region Constructor

        public OrderCollectionMobileViewModel(IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
        {
            NavigationBarModel = null;

        }

        #endregion

        #region Overridden class methods

        /// <summary>
        /// Edit takes priority over Details; only Enabled is checked, not Visible, so a hidden but
        /// enabled Edit button still wins.
        /// </summary>
        public override Task OnItemDoubleTap()
        {
            if (OrdersEditBtn != null && OrdersEditBtn.Enabled)
            {
                return OrdersEditBtn.Action();
            }
            else if (OrdersDetailsBtn != null && OrdersDetailsBtn.Enabled)
            {
                return OrdersDetailsBtn.Action();
            }

            // Neither button exists or is enabled, so the double tap does nothing.
            return TaskHelper.CompletedTask;
        }

        public override string GetPromptText()
        {
            return "";
        }

        #endregion

        #region Model Construcion logic
        /// <summary>
        /// Wraps the column definitions in a generator whose row clicks and row post-processing
        /// both go through the checkbox selector created alongside the columns.
        /// </summary>
        public static SpreadsheetFromDalModelCreator<OrderViewModel> GetSpreadsheetGenerator(OrderCollectionViewModel dalViewModel, out CheckboxCellTemplateSelector<OrderViewModel> chekboxCellTemplateSelector)
        {
            var columnDefinitions = GetSpreadsheetColumnDefinitions(dalViewModel, out chekboxCellTemplateSelector);

            // An out parameter can't be captured inside a lambda in C#, so the selector is copied
            // to a local that the row callbacks close over.
            var localCheckboxCellTemplateSelector = chekboxCellTemplateSelector;

            return new SpreadsheetFromDalModelCreator<OrderViewModel>(dalViewModel, columnDefinitions)
            {
                RowClickAction = row =>
                {
                    // A row click only changes the checkbox selection and completes at once,
                    // without opening the order.
                    if (localCheckboxCellTemplateSelector != null)
                    {
                        localCheckboxCellTemplateSelector.HandleSelectionOnRowClick(row);
                    }

                    return TaskHelper.CompletedTask;
                },
                PostProcessRowFunc = row =>
                {
                    // Each generated row is registered with the selector together with its model,
                    // so the selector can track selection for rows it hasn't seen yet.
                    localCheckboxCellTemplateSelector.AddRowIfNotExists(row, row.ModelAs<Client.Infrastructure.Managers.NotifyObject>());
                },
                UpdateGridWhenPropertyChanges = true
            };
        }


        /// <summary>
        /// The column set depends on SelectedTab: the Orders tab gets 9 columns (checkbox, title,
        /// status, document number, PO number, created, ordered, description, originated). Price
        /// gets 4 (title, PO number, created, originated). Any other tab gets 5, the Price set plus
        /// the checkbox.
        /// </summary>
        public static List<SpreadsheetColumnDefinition<OrderViewModel>> GetSpreadsheetColumnDefinitions(OrderCollectionViewModel dalViewModel, out CheckboxCellTemplateSelector<OrderViewModel> chekboxCellTemplateSelector)
        {
            var columnDefinitions = new List<SpreadsheetColumnDefinition<OrderViewModel>>();
            // The selector works on the collection's SelectedItems, and its callback writes the
            // clicked row back as SelectedOrder, which in turn raises the SelectedOrder change
            // handled in DalPropertyChanged.
            chekboxCellTemplateSelector = new CheckboxCellTemplateSelector<OrderViewModel>(dalViewModel.SelectedItems, row => dalViewModel.SelectedOrder = row as OrderViewModel);

            // The Price tab has no checkbox column, although the selector is still created and
            // returned for it.
            if (dalViewModel.SelectedTab != OrderManagementPane.Price)
            {
                columnDefinitions.Add(new SpreadsheetColumnDefinition<OrderViewModel>(x => x)
                {
                    Header = "", IsVisible = true, CellTemplateSelector = chekboxCellTemplateSelector
                });
            }

            // The title column renders a FirstCellModel carrying the order's action image URL, and
            // it can be rebuilt when the order's properties change.
            columnDefinitions.Add(new SpreadsheetColumnDefinition<OrderViewModel>(x => x.OrderTitle)
            {
                Header = dalViewModel.NameColumnHeader,
                IsVisible = true,
                CellTemplateSelector = new GenericCellTemplateSelector((model, columnValue) =>
                {
                    var order = (OrderViewModel)model;

                    var cellModel = new FirstCellModel(order.OrderTitle, DropDownState.Hidden, 0)
                    {
                        Image = ((ImageSource)order.ActionImage).Url
                    };
                    return cellModel;
                })
                {
                    CanRegenerateOnPropertyChange = true
                },
                IsFilterable = true,
                IsSortable = true
            });
            // Status and document number both apply only to the Orders tab; the two checks are
            // kept separate, one per column.
            if (dalViewModel.SelectedTab == OrderManagementPane.Orders)
            {
                columnDefinitions.Add(new SpreadsheetColumnDefinition<OrderViewModel>(x => x.Status)
                {
                    Header = Resource.Status,
                    IsVisible = true,
                    CellTemplateSelector = new StringCellTemplateSelector(),
                    IsFilterable = true,
                    IsSortable = true
                });
            }

            if (dalViewModel.SelectedTab == OrderManagementPane.Orders)
            {
                columnDefinitions.Add(new SpreadsheetColumnDefinition<OrderViewModel>(x => x.OrderNumber)
                {
                    Header = Resource.DocumentNumber,
                    IsVisible = true,
                    CellTemplateSelector = new StringCellTemplateSelector(),
                    IsFilterable = true,
                    IsSortable = true
                });
            }
            // The PO number column is shown on every tab but is neither filterable nor sortable.
            columnDefinitions.Add(new SpreadsheetColumnDefinition<OrderViewModel>(x => x.PurchaseOrderNumber)
            {
                Header = Resource.PurchaseOrderNumber,
                IsVisible = true,
                CellTemplateSelector = new StringCellTemplateSelector(),
            });
            // "d" formats the date with the current culture's short date pattern, and the column
            // filters as a date.
            columnDefinitions.Add(new SpreadsheetColumnDefinition<OrderViewModel>(x => x.CreatedOn)
            {
                Header = Resource.CreatedOn,
                IsVisible = true,
                CellTemplateSelector = StringCellTemplateSelector.Create<DateTime>(x => x.ToString("d")),
                IsFilterable = true,
                IsSortable = true,
                FilterDataType = ColumnDataType.Date
            });
            if (dalViewModel.SelectedTab == OrderManagementPane.Orders)
            {
                // OrderedOn is nullable, so an order not yet placed shows an empty cell rather
                // than a date.
                columnDefinitions.Add(new SpreadsheetColumnDefinition<OrderViewModel>(x => x.OrderedOn)
                {
                    Header = Resource.OrderedOn,
                    IsVisible = true,
                    CellTemplateSelector = new StringCellTemplateSelector<DateTime?>(x => x.HasValue ? x.Value.ToString("d") : ""),
                    IsFilterable = true,
                    IsSortable = true,
                    FilterDataType = ColumnDataType.Date
                });
            }
            if (dalViewModel.SelectedTab == OrderManagementPane.Orders)
            {
                columnDefinitions.Add(new SpreadsheetColumnDefinition<OrderViewModel>(x => x.Description)
                {
                    Header = Resource.Description,
                    IsVisible = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                });
            }
            columnDefinitions.Add(new SpreadsheetColumnDefinition<OrderViewModel>(x => x.Originated)
            {
                Header = Resource.Originated,
                IsVisible = true,
                CellTemplateSelector = new StringCellTemplateSelector(),
                IsFilterable = true,
                IsSortable = true
            });
            return columnDefinitions;
        }


        /// <summary>
        /// Must run before the view uses the buttons. DalViewModel is assigned first because the
        /// subscription, UpdateSpreadSheet and every button read it.
        /// </summary>
        public void Initialize(OrderCollectionViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
            // Starts from an empty grid so SpreadSheet is never null when Orders hasn't been
            // loaded and UpdateSpreadSheet returns early.
            SpreadSheet = new SpreadSheetModel(new List<SpreadSheetRow>());
            SubscribeToDalModelPropertyChanged(dalViewModel);
            UpdateSpreadSheet();

            OrdersCopyToNewCartBtn = new ButtonWithImageModel(Consts.GetDesktopIconPath("copy.png"), Resource.CopyToNewCart, () =>
            {
                // SelectedOrder is read when the work runs, not when the button was created, so it
                // acts on the current selection.
                TaskHelper.StartNewLongRunning(() => DalViewModel.CopyOrderToNewCartCommand.Execute(DalViewModel.SelectedOrder));
                return TaskHelper.CompletedTask;
            });

            OrdersMergeCartBtn = new ButtonWithImageModel(Consts.GetDesktopIconPath("mergecart.png"), Resource.MergeCarts, () =>
            {
                TaskHelper.StartNewLongRunning(() => DalViewModel.MergeCartsCommand.Execute(null));
                return TaskHelper.CompletedTask;
            })
            {
                // Visibility is fixed here from SelectedTab and is not recalculated when the tab
                // changes later.
                Visible = DalViewModel.SelectedTab == OrderManagementPane.ShoppingCarts
            };

            OrdersSendCartBtn = new ButtonWithImageModel(Consts.GetDesktopIconPath("sendcart.png"), Resource.Transfer, () =>
            {
                TaskHelper.StartNewLongRunning(() => DalViewModel.SendCopyToCommand.Execute(DalViewModel.SelectedOrder));
                return TaskHelper.CompletedTask;
            })
            {
                Visible = DalViewModel.SelectedTab == OrderManagementPane.ShoppingCarts
            };

            OrdersExportBtn = new ButtonWithImageModel(Consts.GetDesktopIconPath("exporttofile.png"), Resource.Export, () =>
            {
                TaskHelper.StartNewLongRunning(() => DalViewModel.ExportShoppingCartCommand.Execute(DalViewModel.SelectedOrder));
                return TaskHelper.CompletedTask;
            });

            OrdersSendQuotePDFBtn = new ButtonWithImageModel(Consts.GetDesktopIconPath("sendpdf.png"), Resource.SendQuoteFile, () =>
            {
                TaskHelper.StartNewLongRunning(() => DalViewModel.SendOrderQuoteFileCommand.Execute(DalViewModel.SelectedOrder));
                return TaskHelper.CompletedTask;
            })
            {
                Visible = DalViewModel.SelectedTab == OrderManagementPane.Orders
            };

            OrdersDetailsBtn = new ButtonWithImageModel(Consts.GetDesktopIconPath("details.png"), Resource.Details, () =>
            {
                // Unlike most buttons, Details, Edit and Split store their background task in
                // LoadingTask; the action itself returns at once in every case.
                LoadingTask = TaskHelper.StartNewLongRunning(() => DalViewModel.DetailsCommand.Execute(null));
                return TaskHelper.CompletedTask;
            })
            {
                Visible = DalViewModel.SelectedTab == OrderManagementPane.Orders
            };

            OrdersDeleteBtn = new ButtonWithImageModel((Consts.GetDesktopIconPath("delete.png")), Resource.Delete, () =>
            {
                TaskHelper.StartNewLongRunning(() => DalViewModel.DeleteCommand.Execute(null));
                return TaskHelper.CompletedTask;
            })
            {
                Visible = DalViewModel.SelectedTab == OrderManagementPane.ShoppingCarts
            };

            RenameButton = new ButtonWithImageModel(("/Icons/FromDesktop/rename.png"), Resource.Rename, () =>
            {
                // Rename runs the command directly on the calling thread instead of in a
                // background task.
                DalViewModel.RenameCartCommand.Execute(DalViewModel.SelectedOrder);

                return TaskHelper.CompletedTask;
            })
            {
                Visible = DalViewModel.SelectedTab == OrderManagementPane.ShoppingCarts
            };

            OrdersEditBtn = new ButtonWithImageModel(Consts.GetDesktopIconPath("edit.png"), DalViewModel.EditCaption, () =>
            {
                LoadingTask = TaskHelper.StartNewLongRunning(() => DalViewModel.EditCommand.Execute(null));
                return TaskHelper.CompletedTask;
            })
            {
                Visible = DalViewModel.SelectedTab == OrderManagementPane.ShoppingCarts
            };
            OrdersSplitCartBtn = new ButtonWithImageModel(Consts.GetDesktopIconPath("split.png"), Resource.SplitCarts, () =>
            {
                LoadingTask = TaskHelper.StartNewLongRunning(() => DalViewModel.SplitCartsCommand.Execute(null));
                return TaskHelper.CompletedTask;
            })
            {
                // Split visibility comes from the collection model's own flag, read once here.
                Visible = DalViewModel.SplitCartButtonVisible
            };

            // This list sets the menu order, with Edit first and Split last.
            Menu = new List<ButtonWithImageModel>
            {
                OrdersEditBtn,
                RenameButton,
                OrdersDeleteBtn,
                OrdersDetailsBtn,
                OrdersSendQuotePDFBtn,
                OrdersExportBtn,
                OrdersSendCartBtn,
                OrdersMergeCartBtn,
                OrdersCopyToNewCartBtn,
                OrdersSplitCartBtn
            };

            // On the Price tab every button is hidden, overriding the tab-based Visible values set
            // above.
            if (DalViewModel.SelectedTab ==  OrderManagementPane.Price)
                Menu.ForEach(x => x.Visible = false);
        }


        /// <summary>
        /// Change notifications are matched by plain string names, so these must equal the
        /// collection model's property names exactly.
        /// </summary>
        private static readonly string OrdersPropertyName = "Orders";

        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The base handling runs first, then only the one branch matching the changed
            // property.
            base.DalPropertyChanged(sender, args);
            if (args.PropertyName == OrdersPropertyName)
            {
                UpdateSpreadSheet();
                // Each new Orders value reattaches a list-changed handler to the current
                // SelectedItems through WeakEventManager, so checking or unchecking rows refreshes
                // button enablement.
                var orders =  DalViewModel.SelectedItems;
                WeakEventManager.SetListChangedHandler<OrderCollectionMobileViewModel>(this, e => orders.CollectionChanged += e,
                                            e => orders.CollectionChanged -= e,
                                            (host, s, e) => host.UpdateButtons());
            }
            else if (args.PropertyName == EditCaptionPropertyName)
            {
                OrdersEditBtn.Title = DalViewModel.EditCaption;
            }
            else if (args.PropertyName == SelectedOrderPropertyName)
            {
                // Mirrors a selection made on the collection model into the checkbox column, so
                // the grid and model agree on the selected order.
                _chekboxCellTemplateSelector.SelectSingleNodeOnDalSynchronization(DalViewModel.SelectedOrder);

                // Scrolls only on the first non-null selection; after that the user's scroll
                // position is kept.
                if (DalViewModel.SelectedOrder != null && !_firstScroll)
                {
                    SpreadSheet.ScrollToSelected();
                    _firstScroll = true;
                }
                UpdateButtons();
            }
            else if (args.PropertyName == IsBusyPropertyName)
            {
                // A busy state change can change whether the list counts as empty, so both the
                // collection model and this model re-announce IsItemsSourceEmpty.
                DalViewModel.RaisePropertyChanged("IsItemsSourceEmpty");
                OnPropertyChanged("IsItemsSourceEmpty");
            }
            else if (args.PropertyName == "IsItemsSourceEmpty")
            {
                OnPropertyChanged("IsItemsSourceEmpty");
            }
        }

        private static readonly string EditCaptionPropertyName = "EditCaption";

        private static readonly string SelectedOrderPropertyName = "SelectedOrder";

        private static readonly string IsBusyPropertyName = "IsBusy";


        /// <summary>
        /// Does nothing until Orders is loaded; afterwards every call rebuilds the whole grid from
        /// the cached generator and replaces SpreadSheet.
        /// </summary>
        private void UpdateSpreadSheet()
        {
            if (DalViewModel.Orders == null)
            {
                return;
            }

            // Building the generator also fills the checkbox selector field through the out
            // parameter, so both fields are set together on the first call.
            _spreadsheetGenerator = _spreadsheetGenerator ?? (GetSpreadsheetGenerator(DalViewModel, out _chekboxCellTemplateSelector));
            var spreadsheet = _spreadsheetGenerator.CreateSpreadsheetFromListOfKeyValueModels(DalViewModel.Orders);

            SpreadSheet = spreadsheet;
        }

        public override Task Close()
        {
            // Drops the checkbox selector field before the base close runs.
            _chekboxCellTemplateSelector = null;
            return base.Close();
        }

        /// <summary>
        /// Sets each button's Enabled to its command's CanExecute(null) result, then re-announces
        /// IsItemsSourceEmpty on the collection model.
        /// </summary>
        public void UpdateButtons()
        {
            OrdersEditBtn.Enabled = DalViewModel.EditCommand.CanExecute(null);
            OrdersDeleteBtn.Enabled = DalViewModel.DeleteCommand.CanExecute(null);
            RenameButton.Enabled = DalViewModel.RenameCartCommand.CanExecute(null);
            OrdersDetailsBtn.Enabled = DalViewModel.DetailsCommand.CanExecute(null);
            OrdersSendQuotePDFBtn.Enabled = DalViewModel.SendOrderQuoteFileCommand.CanExecute(null);
            OrdersExportBtn.Enabled = DalViewModel.ExportShoppingCartCommand.CanExecute(null);
            OrdersSendCartBtn.Enabled = DalViewModel.SendCopyToCommand.CanExecute(null);
            OrdersMergeCartBtn.Enabled = DalViewModel.MergeCartsCommand.CanExecute(null);
            OrdersCopyToNewCartBtn.Enabled = DalViewModel.CopyOrderToNewCartCommand.CanExecute(null);
            OrdersSplitCartBtn.Enabled = DalViewModel.SplitCartsCommand.CanExecute(null);
            DalViewModel.RaisePropertyChanged("IsItemsSourceEmpty");
        }
        #endregion

        /// <summary>
        /// Reads emptiness from the collection model; assigning the property has no effect.
        /// </summary>
        public override bool IsItemsSourceEmpty
        {
            get => DalViewModel.IsItemsSourceEmpty;
            set
            {
            }
        }
    }
}
