/*
 * Tool-list variant of the assembly summary mobile view model, layered on the shared base.
 * GetMenuButtons creates the tool-specific buttons and returns the full menu in display order.
 * RefreshButtonEnableStates later sets their Enabled flags from the data-layer commands'
 * CanExecute. The feeds-and-speeds button follows a different route: a stored CanExecuteChanged
 * handler enables it, and Close detaches that handler. GetSpreadsheetColumnDefinitions builds the
 * table columns, taking some headers and visibility flags from DalViewModel.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using MiviNor.DataContractsInterface;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Components.Spreadsheet;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.SpreadsheetTemplates;
using MiviNor.MobilePresenters.Helpers;

namespace MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob
{
    /// <summary>
    /// Models used to display the tools for a job
    /// </summary>
    public class ToolAssemblySummaryMobileViewModel : AssemblySummaryMobileViewModel
    {
        #region Construction and Destruction

        public ToolAssemblySummaryMobileViewModel(
            IJob job, 
            IWorkflowAggregator workflowAggregator,
            IRenameDialog renameDialog,
            DownloadModelDropDownGenerator downloadModelDropDownGenerator)
            : base(job, workflowAggregator, renameDialog, downloadModelDropDownGenerator)
        {
        }

        #endregion

        #region Buttons
        public ButtonWithImageModel CopyButton { get; private set; }
        public ButtonWithImageModel EditButton { get; private set; }
        public ButtonWithImageModel DeleteButton { get; private set; }
        public ButtonWithImageModel RenameButton { get; private set; }
        public ButtonWithImageModel DetailsButton { get; private set; }
        public ButtonWithImageModel FeedsAndSpeedsButton { get; private set; }
        public ButtonWithImageModel AddAdditionalItemsButton { get; private set; }
        #endregion

        /// <summary>
        /// Keeps the exact delegate instance, because removing the event handler needs the same
        /// delegate that was added. A new lambda would not match it.
        /// </summary>
        private System.EventHandler _feedsAndSpeedsCanExecuteChanged;

        /// <summary>
        /// Detaches the feeds-and-speeds handler before base cleanup, so the command stops updating
        /// a closed model's button.
        /// </summary>
        public override System.Threading.Tasks.Task Close()
        {
            DalViewModel.FeedsAndSpeedsCommand.CanExecuteChanged -= _feedsAndSpeedsCanExecuteChanged;
            return base.Close();
        }
        
        #region Protected Methods
        /// <summary>
        /// The base list is discarded. The list returned here ends with the base-class buttons from
        /// ExportButton through SendCopyToButton, and it places Edit before Copy, unlike the order
        /// in which the buttons are created.
        /// </summary>
        protected override List<ButtonWithImageModel> GetMenuButtons()
        {
            base.GetMenuButtons();

            CopyButton = GetCopyButton();
            EditButton = GetEditButton();
            DeleteButton = GetDeleteButton();
            RenameButton = GetRenameButton();
            DetailsButton = GetDetailsButton();
            // On click, the screen opens only when the selected assembly has
            // IsFeedsAndSpeedsDataAvailable set. Otherwise nothing happens, and an already
            // completed task is returned.
            FeedsAndSpeedsButton = new ButtonWithImageModel(
                "/Icons/FromDesktop/feedspeed.png",
                Resource.FeedsAndSpeeds,
                () =>
                    {
                        if (DalViewModel.SelectedAssembly.IsFeedsAndSpeedsDataAvailable)
                        {
                            _workflowAggregator.ShowFeedsAndSpeeds(DalViewModel.SelectedAssembly);
                        }
                        return TaskHelper.CompletedTask;
                    })
            {
                // The button starts disabled. Only the command's CanExecuteChanged handler turns it on.
                Enabled = false
            };
            // Feeds-and-speeds is enabled from the command's change event, passing the selected assembly; attached once
            // and removed on Close, as each handler's query starts a feeds-and-speeds request while the assembly's data is missing.
            _feedsAndSpeedsCanExecuteChanged = (sender, args) => FeedsAndSpeedsButton.Enabled = DalViewModel.FeedsAndSpeedsCommand.CanExecute(DalViewModel.SelectedAssembly);
            DalViewModel.FeedsAndSpeedsCommand.CanExecuteChanged += _feedsAndSpeedsCanExecuteChanged;
            // Created last, after the feeds-and-speeds handler is attached. It appears before
            // ExportButton in the returned list.
            AddAdditionalItemsButton = GetAdditionalItemsButton();

            return new List<ButtonWithImageModel>
            {
               EditButton,
               CopyButton, 
               RenameButton,
               DetailsButton, 
               DeleteButton,
               FeedsAndSpeedsButton, 
               AddAdditionalItemsButton,
               ExportButton,
               DownloadModelButton,
               AddToCartButton,
               CheckAvailabilityButton,
               SendCopyToButton
            };
        }

        /// <summary>
        /// Depends on GetMenuButtons having assigned these button properties, which are null until
        /// then. FeedsAndSpeedsButton is not refreshed here: only its CanExecuteChanged handler
        /// changes its state. Each other command is queried with a null parameter.
        /// </summary>
        protected override void RefreshButtonEnableStates()
        {
            base.RefreshButtonEnableStates();

            CopyButton.Enabled = DalViewModel.CopyAssemblyCommand.CanExecute(null);
            EditButton.Enabled = DalViewModel.EditAssemblyCommand.CanExecute(null);
            DeleteButton.Enabled = DalViewModel.DeleteAssemblyCommand.CanExecute(null); 
            RenameButton.Enabled = DalViewModel.RenameAssemblyCommand.CanExecute(null);
            DetailsButton.Enabled = DalViewModel.DetailsToolCommand.CanExecute(null);
            AddAdditionalItemsButton.Enabled = DalViewModel.AddMiscellaneousItemsCommand.CanExecute(null);
        }

        /// <summary>
        /// Column order: checkbox, sequence, description, catalog number, grade, order number, an
        /// optional customer part number, an optional brand, modified date and status last.
        /// </summary>
        protected override List<SpreadsheetColumnDefinition> GetSpreadsheetColumnDefinitions()
        {
            // The sequence and description columns both bind to Name. They differ in header,
            // filter data type and cell template selector. Columns that use HeaderSource take
            // their header text from a DalViewModel property through PropertyChangedDefinition,
            // while the others use a fixed resource string.
            var columnDefinitions = new List<SpreadsheetColumnDefinition>
                {
                    CreateCheckboxColumnDefinition(),

                    new SpreadsheetColumnDefinition(x => x.Name)
                    {
                        Header = MiviNor.Common.ClientLocalizableResources.Resource.JobAssemblyListSequenceColumnHeader, 
                        IsVisible = true, 
                        IsSortable = true, 
                        SortNestedRows = false, 
                        IsCollapsable = true,
                        FilterDataType = ColumnDataType.NumericInteger,
                        CellTemplateSelector = new SequenceNumberTemplateSelector()
                    },
                    new SpreadsheetColumnDefinition(x => x.Name)
                    {
                        HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.DescriptionHeader), 
                        IsVisible = true, 
                        IsSortable = true, 
                        SortNestedRows = false,
                        IsFilterable = true,
                        CellTemplateSelector = new ToolListViewFirstCellTemplateSelector(_workflowAggregator)
                            {
                                ShowExpandCollapse = false
                            }
                    },
                    new SpreadsheetColumnDefinition(x => x.CatalogNumber)
                    {
                        HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.CatalogNumberHeader),
                        IsVisible = true,
                        IsSortable = true,
                        IsFilterable = true,
                        CellTemplateSelector = new StringCellTemplateSelector()
                    }
                };
                
                 // Grade and order number follow catalog number and use the same string cell
                 // template and filter settings.
                 columnDefinitions.AddRange(new []
                 {
                    new SpreadsheetColumnDefinition(x => x.Grade)
                    {
                        HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.GradeHeader),
                        IsVisible = true,
                        IsSortable = true,
                        IsFilterable = true,
                        CellTemplateSelector = new StringCellTemplateSelector()
                    },

                    new SpreadsheetColumnDefinition(x => x.OrderNumber)
                    {
                        HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.OrderNumberHeader),
                        IsVisible = true,
                        IsSortable = true,
                        IsFilterable = true, 
                        CellTemplateSelector = new StringCellTemplateSelector()
                    }
                 });

                // This flag and IsBrandColumnVisible are read only when the definitions are built.
                // Changing them later leaves this list as it was until it is built again.
                if (DalViewModel.IsCustomerPartNumberColumnVisible)
                {
                    // These later columns name their bound property by string rather than by
                    // expression.
                    columnDefinitions.Add(new SpreadsheetColumnDefinition("CustomerPartNumber")
                    {
                        Header = MiviNor.Common.ClientLocalizableResources.Resource.CustomerPartNumber,
                        IsVisible = true,
                        IsSortable = true,
                        IsFilterable = true,
                        CellTemplateSelector = new CustomerPartNumberTemplateSelector(this)
                    });
                }

                if (DalViewModel.IsBrandColumnVisible)
                {
                    columnDefinitions.Add(new SpreadsheetColumnDefinition("Manufacturer")
                    {
                        Header = MiviNor.Common.ClientLocalizableResources.Resource.Brand,
                        IsVisible = true,
                        IsFilterable = true,
                        CellTemplateSelector = new AssemblyItemBrandCellTemplateSelector()
                    });
                }

                // The "{0:d}" pattern renders the value as a short date in the current culture,
                // and the filter treats the column as dates.
                columnDefinitions.Add(new SpreadsheetColumnDefinition("ModifiedDate")
                {
                    Header = MiviNor.Common.ClientLocalizableResources.Resource.LastModifiedDate,
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    FilterDataType = ColumnDataType.Date,
                    CellTemplateSelector = new StringCellTemplateSelector("{0:d}")
                });

                // The status column comes from a shared factory on AssemblyViewPresenter2 and is
                // made filterable.
                columnDefinitions.Add(AssemblyViewPresenter2.CreateStatusCellColumnTemplateSelector(filterable: true));

                return columnDefinitions;
        }
        #endregion
    }
}
