/*
 * Presents a customer-search view model as a mobile dialog with a nine-column spreadsheet of
 * results. Changes to the search view model's Customers rebuild the rows. Its SelectedCustomerInfo
 * and this class's ActiveRow are kept in step in both directions. Its loading task and wait
 * message are copied into this model's loading state. The dialog result is a task completed by Ok
 * with the selected customer's CustomerInfo, or by Cancel with null. Init must run before any
 * other member is used, since ActiveRow and the handlers rely on DalViewModel and SpreadSheet
 * being set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor._Stubs;

namespace MiviNor.MobilePresenters.Presenters.ECommerce
{
    public class FindCustomerMobileViewModel : ModelBase, IModelWithDalViewModel   
    {
        /// <summary>
        /// The search view model this dialog wraps; Init subscribes to its PropertyChanged, so
        /// replacing it later leaves the handler attached to the old instance.
        /// </summary>
        public SoltetorSearchViewModel DalViewModel { get; set; }
      
        private SpreadSheetModel _spreadSheet;
        /// <summary>
        /// Completed at most once, by Ok or Cancel; TrySetResult makes every later call a no-op.
        /// </summary>
        private TaskCompletionSource<IRecipientInfo> _formClosedTaskCompletionSource;
        private SpreadSheetRow _activeRow;
        private SimpleCommand _searchCommand;
        private SimpleCommand _okCommand;
        private SimpleCommand _cancelCommand;
        /// <summary>
        /// These three names are compared by exact string equality with the PropertyName the search
        /// view model raises, so they must match its property names exactly.
        /// </summary>
        private static readonly string SelectedCustomerPropertyName = "SelectedCustomerInfo";

        private static readonly string CustomersPropertyName = "Customers";

        private static readonly string LoadingTaskPropertyName = "LoadingTask";

        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel
        {
            get
            {
                return null;
            }
        }
        public SpreadSheetModel SpreadSheet
        {
            get
            {
                return _spreadSheet;
            }
            set
            {
                _spreadSheet = value;
              
                OnPropertyChanged("SpreadSheet");
            }
        }

        public SpreadSheetRow ActiveRow
        {
            get
            {
                return _activeRow;
            }
            // Single place where the row selection is applied: it flags exactly the matching row,
            // pushes that row's customer into the search view model and refreshes Ok's enabled
            // state.
            set
            {
                _activeRow = value;
                // Hidden rows are included so a row filtered out of view does not keep a stale
                // IsSelected flag.
                SpreadSheet.AllRowsIncludingHidden.ForEach(x =>
                {
                    x.IsSelected = x == _activeRow;
                });
                // The cast holds because CreateRows only builds
                // SpreadSheetRow<CustomerResultInfoViewModel> rows; setting null clears the search
                // view model's selection.
                var activeRowCustomer = _activeRow == null ? null : (CustomerResultInfoViewModel) _activeRow.Model;
                this.DalViewModel.SelectedCustomerInfo = activeRowCustomer;
                OnPropertyChanged("ActiveRow");
                // Ok availability is derived from the search view model's HasSelectedCustomer, so
                // both the bound property and the command's CanExecute are re-announced after
                // every selection change.
                OnPropertyChanged("IsOkEnabled");
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        public Task<IRecipientInfo> DialogCompletionTask
        {
            get
            {
                return _formClosedTaskCompletionSource.Task;
            }
        }

        public SimpleCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new SimpleCommand(Search));
            }
        }

        /// <summary>
        /// LoadingTask and WaitMessage are read right after the command runs, to pick up whatever
        /// the search started; later replacements arrive through the LoadingTask change handler.
        /// </summary>
        private void Search(object obj)
        {
            DalViewModel.SearchCustomersCommand.Execute(null);
            LoadingMessage = DalViewModel.WaitMessage;
            LoadingTask = DalViewModel.LoadingTask;
        }

        public SimpleCommand OkCommand
        {
            get
            {
                // The command is only executable while a customer is selected, which is what lets
                // Ok dereference SelectedCustomerInfo without a null check.
                return _okCommand ?? (_okCommand = new SimpleCommand(Ok, x => IsOkEnabled));
            }
        }

        public bool IsOkEnabled
        {
            get
            {
                return DalViewModel.HasSelectedCustomer;
            }
        }

        public SimpleCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new SimpleCommand(Cancel));
            }
        }

        private void Cancel(object obj)
        {
            _formClosedTaskCompletionSource.TrySetResult(null);
        }

        private void Ok(object o)
        {
            _formClosedTaskCompletionSource.TrySetResult(DalViewModel.SelectedCustomerInfo.CustomerInfo);
        }

        public FindCustomerMobileViewModel(SoltetorSearchViewModel dalViewModel)
        {
            Init(dalViewModel);
        }

        private void Init(SoltetorSearchViewModel dalViewModel)
        {
            // A fresh completion source per Init, so DialogCompletionTask is pending until the
            // user picks Ok or Cancel.
            _formClosedTaskCompletionSource = new TaskCompletionSource<IRecipientInfo>();
            DalViewModel = dalViewModel;

            DalViewModel.PropertyChanged += DalViewModelOnPropertyChanged;
            // The spreadsheet starts with headers only; rows appear when the search view model
            // raises a Customers change.
            SpreadSheet = CreateSpreadsheet();
            LoadingMessage = DalViewModel.WaitMessage;
            LoadingTask = DalViewModel.LoadingTask;
        }

        private void DalViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == SelectedCustomerPropertyName)
            {
                // A selection made on the search view model side is mapped back to the matching
                // row.
                UpdateActiveRowFromDalModel();
            }
            else if (propertyChangedEventArgs.PropertyName == CustomersPropertyName)
            {
                // New row objects replace the old ones, so the active row is re-resolved against
                // them before the visible rows are recomputed.
                SpreadSheet.AllRowsIncludingHidden = CreateRows();
                UpdateActiveRowFromDalModel();
                SpreadSheet.RefreshVisibleRows();
            }
            else if (propertyChangedEventArgs.PropertyName == LoadingTaskPropertyName)
            {
                LoadingMessage = DalViewModel.WaitMessage;
                LoadingTask = DalViewModel.LoadingTask;
            }
        }

        /// <summary>
        /// Maps the search view model's selection to a row. If no row holds that customer,
        /// FirstOrDefault gives null, and ActiveRow then writes null back, clearing the selection
        /// there too.
        /// </summary>
        private void UpdateActiveRowFromDalModel()
        {
            if (DalViewModel.SelectedCustomerInfo == null)
            {
                ActiveRow = null;
            }
            else
            {
                var newActiveRow = SpreadSheet.AllRowsIncludingHidden.FirstOrDefault(x => x.Model == DalViewModel.SelectedCustomerInfo);
                ActiveRow = newActiveRow;
            }
        }

        /// <summary>
        /// Header indexes run 0 to 8 in the same order as the cells CreateRows adds, from name at 0
        /// to sales organization at 8; changing one list without the other misaligns the columns.
        /// </summary>
        private SpreadSheetModel CreateSpreadsheet()
        {
            var spreadSheet = new SpreadSheetModel(null);

            spreadSheet.Headers2.Clear();
            int currentHeaderIndex = 0;
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.CustomerName, currentHeaderIndex++, true, ColumnDataType.String) { FilteringAvailable = true, SortingAvailable = true });
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.CustomerNumber, currentHeaderIndex++, true, ColumnDataType.String) { FilteringAvailable = true, SortingAvailable = true });
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.Address, currentHeaderIndex++, true, ColumnDataType.String) { FilteringAvailable = true, SortingAvailable = true });
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.Country, currentHeaderIndex++, true, ColumnDataType.String) { FilteringAvailable = true, SortingAvailable = true });
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.PostalOrZipCode, currentHeaderIndex++, true, ColumnDataType.String) { FilteringAvailable = true, SortingAvailable = true });
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.Users, currentHeaderIndex++, true, ColumnDataType.NumericInteger) { FilteringAvailable = true, SortingAvailable = true });
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.ShoppingOrders, currentHeaderIndex++, true, ColumnDataType.NumericInteger) { FilteringAvailable = true, SortingAvailable = true });
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.CartQuotes, currentHeaderIndex++, true, ColumnDataType.NumericInteger) { FilteringAvailable = true, SortingAvailable = true });
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.SaleOrganization, currentHeaderIndex++, true, ColumnDataType.String) { FilteringAvailable = true, SortingAvailable = true });

            // Headers keeps a plain list of the same titles alongside Headers2, and UseHeaders2
            // selects the richer header objects.
            spreadSheet.Headers = spreadSheet.Headers2.Select(x => x.Title).ToList();
            spreadSheet.UseHeaders2 = true;
            return spreadSheet;
        }

        /// <summary>
        /// A null Customers list yields no rows, so the spreadsheet is emptied rather than left
        /// with old results.
        /// </summary>
        private List<SpreadSheetRow> CreateRows()
        {
            var rows = new List<SpreadSheetRow>();

            if (DalViewModel.Customers != null)
            {
                foreach (var customerResultInfoViewModel in DalViewModel.Customers)
                {
                    var row = new SpreadSheetRow<CustomerResultInfoViewModel>(customerResultInfoViewModel);


                    row.Columns.Add(new StringCellModel(customerResultInfoViewModel.Name));
                    row.Columns.Add(new StringCellModel(customerResultInfoViewModel.CustomerId));
                    row.Columns.Add(new StringCellModel(customerResultInfoViewModel.Address));
                    row.Columns.Add(new StringCellModel(customerResultInfoViewModel.Country));
                    row.Columns.Add(new StringCellModel(customerResultInfoViewModel.ZipCode));
                    row.Columns.Add(new StringCellModel(customerResultInfoViewModel.NumberOfUsers));
                    row.Columns.Add(new StringCellModel(customerResultInfoViewModel.NumberOfOrders));
                    row.Columns.Add(new StringCellModel(customerResultInfoViewModel.NumberOfQuotes));
                    row.Columns.Add(new StringCellModel(customerResultInfoViewModel.SalesOrganization));

                    // Tapping a row goes through ActiveRow, so a tap and a programmatic selection
                    // follow the same path; the action finishes synchronously.
                    row.ClickAction = x =>
                    {
                        this.ActiveRow = x;
                        return TaskHelper.CompletedTask;
                    };
                    rows.Add(row);
                }
            }

            return rows;
        }
    }
}
