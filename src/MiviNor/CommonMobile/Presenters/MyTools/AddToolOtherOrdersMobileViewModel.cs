/*
 * Shows the orders of an OrderCollectionViewModel as a spreadsheet with a checkbox column, in a
 * dialog for adding an item to other orders. Initialize must run before use: it keeps the
 * AddItemToOtherOrdersViewModel wrapper, takes its child collection as DalViewModel, binds OK to
 * the wrapper's ConfirmCommand and Cancel to Close, and subscribes to the collection's property
 * changes. DalPropertyChanged rebuilds the spreadsheet when Orders changes, re-syncs the checked
 * row and the OK state when SelectedOrder changes, and forwards IsItemsSourceEmpty. Close
 * dismisses both the wrapper dialog and the child dialog through the popup service.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.MyShop;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.Helpers;
using MiviNor._Stubs;
using MiviNor.Common.Helpers;
using TaskHelper = MiviNor.CommonMobile.Helpers.TaskHelper;

namespace MiviNor.CommonMobile.Presenters.MyTools
{
	public class AddToolOtherOrdersMobileViewModel : ModelBase, IAddToolToMobileViewModel, IModelWithDalViewModel
    {
        private IContext     _context;
        private SpreadsheetFromDalModelCreator<OrderViewModel> _spreadsheetGenerator;
        private CheckboxCellTemplateSelector<OrderViewModel> _chekboxCellTemplateSelector;
        private bool _okButtonEnabled;
        /// <summary>
        /// Property names are taken from the lambdas once and compared with
        /// PropertyChangedEventArgs.PropertyName in DalPropertyChanged.
        /// </summary>
        private static string OrdersPropertyName = PropertyHelper.ExtractPropertyName((OrderCollectionViewModel x) => x.Orders);
        private static string SelectedOrderPropertyName= PropertyHelper.ExtractPropertyName((OrderCollectionViewModel x) => x.SelectedOrder);
        private static string IsItemsSourceEmptyPropertyName = PropertyHelper.ExtractPropertyName((OrderCollectionViewModel x) => x.IsItemsSourceEmpty);
        private AddItemToOtherOrdersViewModel _dalViewModelWrapper;

        public OrderCollectionViewModel DalViewModel { get; set; }

        public SpreadSheetModel SpreadSheet { get; set; }
        
        public AddToolOtherOrdersMobileViewModel(IContext context)
        {
            _context = context;
        }

        public void Initialize(AddItemToOtherOrdersViewModel dalViewModel)
        {
            _dalViewModelWrapper = dalViewModel;
            DalViewModel = dalViewModel.ChildViewModel;

            // Cancel only closes the dialogs and runs none of the wrapper's commands.
            CancelButtonCommand = new SimpleCommand(x => { Close(); });
            
            OkButtonCommand = dalViewModel.ConfirmCommand;

            // An empty sheet is shown until the first Orders change triggers UpdateSpreadSheet.
            SpreadSheet = new SpreadSheetModel(new List<SpreadSheetRow>());
            
            SubscribeToDalModelPropertyChanged(DalViewModel);
        }

        public string WindowTitle { get { return Resource.AddItemToOtherOrdersCaption; }}

        public string MessageForUser { get { return Resource.AddItemToOtherOrderUserMessage; } }

        /// <summary>
        /// Reads through DalViewModel, so it throws NullReferenceException before Initialize has
        /// run.
        /// </summary>
        public bool IsItemsSourceEmpty {get { return DalViewModel.IsItemsSourceEmpty; }}

        public string OkButtonTitle { get { return Resource.Confirm; } }
        public ICommand OkButtonCommand { get; set;}
        /// <summary>
        /// Raises a change only when the value actually differs.
        /// </summary>
        public bool OkButtonEnabled
        {
            get { return _okButtonEnabled; }
            set
            {
                if(_okButtonEnabled != value)
                {
                    _okButtonEnabled = value;
                    OnPropertyChanged("OkButtonEnabled");
                }
            }
        }

        public string CancelButtonTitle { get { return Resource.Cancel; } }
        public ICommand CancelButtonCommand { get; set; }
        public bool CancelButtonEnabled { get { return true; }}

        public override System.Threading.Tasks.Task Close()
        {
            base.Close();
            
            // The popup service is resolved at close time; the wrapper dialog is closed first,
            // then its child.
            IWindowPopupService   windowPopupService = _context.Get<IWindowPopupService>();
            windowPopupService.CloseDialog( _dalViewModelWrapper );
            windowPopupService.CloseDialog( _dalViewModelWrapper.ChildViewModel );

            return TaskHelper.CompletedTask;
        }

        protected override void DalPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.DalPropertyChanged(sender, args);

            if (args.PropertyName == OrdersPropertyName)
            {
                UpdateSpreadSheet();
            }
            else if( args.PropertyName == SelectedOrderPropertyName )
            {
                SelectRowAccordingToDal();
                // OK stays disabled until the first SelectedOrder change, because the state is
                // recomputed only here.
                OkButtonEnabled = _dalViewModelWrapper.ConfirmCommand.CanExecute(null);
            }
            else if ( args.PropertyName == IsItemsSourceEmptyPropertyName )
            {
                OnPropertyChanged( () => IsItemsSourceEmpty );
            }
        }

        private void UpdateSpreadSheet()
        {
            // Null Orders leaves the previous spreadsheet in place.
            if (DalViewModel.Orders == null)
            {
                return;
            }

            // The generator is created once and reused; the same call supplies the checkbox
            // selector that SelectRowAccordingToDal needs.
            _spreadsheetGenerator = _spreadsheetGenerator ?? OrderCollectionMobileViewModel.GetSpreadsheetGenerator(DalViewModel, out _chekboxCellTemplateSelector);

            SpreadSheetModel       spreadSheetModel = _spreadsheetGenerator.CreateSpreadsheetFromListOfKeyValueModels(DalViewModel.Orders);

            SpreadSheet = spreadSheetModel;
            
            // The rebuilt sheet has new rows, so the current selection is applied again before
            // views are notified.
            SelectRowAccordingToDal();
           
            OnPropertyChanged("SpreadSheet");
        }

        /// <summary>
        /// Does nothing until UpdateSpreadSheet has run; before that the selector is still null.
        /// </summary>
        private void SelectRowAccordingToDal()
        {
            if (_chekboxCellTemplateSelector == null)
            {
                return;
            }

            _chekboxCellTemplateSelector.SelectSingleNode(DalViewModel.SelectedOrder);
        }


        /// <summary>
        /// Explicit interface implementation returning the child collection.
        /// </summary>
        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel { get { return DalViewModel; } }

    }
}
