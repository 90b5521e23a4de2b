/*
 * Builds the model behind a job's workholding-assembly list: its menu buttons and the spreadsheet
 * column layout, on top of the shared AssemblySummaryMobileViewModel base. GetMenuButtons creates
 * the base's shared buttons first, then the workholding buttons, and returns them all in menu
 * order. RefreshButtonEnableStates then sets each button's Enabled from the matching command on
 * DalViewModel, so it depends on GetMenuButtons having filled the button properties.
 * GetSpreadsheetColumnDefinitions reads DalViewModel to bind header text and to choose the
 * optional columns.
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
    /// Models used to display the workholdings for a job
    /// </summary>
    public class WorkholdingAssemblySummaryMobileViewModel : AssemblySummaryMobileViewModel
    {
        #region Construction and Destruction

        /// <summary>
        /// The constructor adds no state and passes all four arguments straight to the base.
        /// </summary>
        public WorkholdingAssemblySummaryMobileViewModel(
            IJob job, 
            IWorkflowAggregator workflowAggregator,
            IRenameDialog renameDialog,
            DownloadModelDropDownGenerator downloadModelDropDownGenerator)
            : base(job, workflowAggregator, renameDialog, downloadModelDropDownGenerator)
        {
        }

        #endregion

        #region Buttons
        /// <summary>
        /// Each button property stays null until GetMenuButtons assigns it, and it is reassigned
        /// each time that method runs.
        /// </summary>
        public ButtonWithImageModel CopyButton { get; private set; }
        public ButtonWithImageModel EditButton { get; private set; }
        public ButtonWithImageModel DeleteButton { get; private set; }
        public ButtonWithImageModel RenameButton { get; private set; }
        public ButtonWithImageModel DetailsButton { get; private set; }
        public ButtonWithImageModel AddAdditionalItemsButton { get; private set; }
       #endregion
        
        #region Protected Methods
        /// <summary>
        /// The base call's return value is discarded, but it creates the shared buttons used at the
        /// end of the list. There is no feeds-and-speeds button here, unlike the tool list.
        /// </summary>
        protected override List<ButtonWithImageModel> GetMenuButtons()
        {
            base.GetMenuButtons();

            // The image override below must come after this assignment, because it changes the
            // button object that GetCopyButton returned.
            CopyButton = GetCopyButton();
            
            // The copy button gets a workholding-specific icon in place of the default one from
            // GetCopyButton.
            CopyButton.Image = "/Icons/FromDesktop/myworkholdingstojob.png";
            EditButton = GetEditButton();
            DeleteButton = GetDeleteButton();
            RenameButton = GetRenameButton();
            DetailsButton = GetDetailsButton();
            // Unlike the tool list, no command's CanExecuteChanged is subscribed to here, so this
            // class does not override Close to detach a handler.
            AddAdditionalItemsButton = GetAdditionalItemsButton();

            // The assembly actions come first and the base's shared buttons come last, giving
            // eleven entries, one fewer than the tool list.
            return new List<ButtonWithImageModel>
            {
                EditButton,
                CopyButton, 
                RenameButton,
                DetailsButton, 
                DeleteButton,
                AddAdditionalItemsButton,
                ExportButton,
                DownloadModelButton,
                AddToCartButton,
                CheckAvailabilityButton,
                SendCopyToButton
            };
        }

        /// <summary>
        /// GetMenuButtons must have run first, because every button is dereferenced here.
        /// </summary>
        protected override void RefreshButtonEnableStates()
        {
            // The base refresh runs first, and the lines below then set only the six buttons this
            // class owns.
            base.RefreshButtonEnableStates();
            
            // Every command here is queried with a null parameter, whereas the tool list's
            // feeds-and-speeds check passes the selected assembly.
            CopyButton.Enabled = DalViewModel.CopyAssemblyCommand.CanExecute(null);
            EditButton.Enabled = DalViewModel.EditAssemblyCommand.CanExecute(null);
            DeleteButton.Enabled = DalViewModel.DeleteAssemblyCommand.CanExecute(null); 
            RenameButton.Enabled = DalViewModel.RenameAssemblyCommand.CanExecute(null);
            DetailsButton.Enabled = DalViewModel.DetailsToolCommand.CanExecute(null);
            AddAdditionalItemsButton.Enabled = DalViewModel.AddMiscellaneousItemsCommand.CanExecute(null);
        }

        /// <summary>
        /// This matches the tool list columns except that there is no grade column. The sequence
        /// column here also has no integer filter type.
        /// </summary>
        protected override List<SpreadsheetColumnDefinition> GetSpreadsheetColumnDefinitions()
        {
            // The sequence and description columns both bind to Name and differ only in header and
            // cell template selector, so what each cell shows comes from its selector.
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

                // Order number is the only column between catalogue number and the optional
                // columns.
                columnDefinitions.AddRange(new []
                 {
                    new SpreadsheetColumnDefinition(x => x.OrderNumber)
                    {
                        // The header follows the DAL view model's OrderNumberHeader through
                        // property change notification.
                        HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.OrderNumberHeader),
                        IsVisible = true,
                        IsSortable = true,
                        IsFilterable = true, 
                        CellTemplateSelector = new StringCellTemplateSelector()
                    }
                 });

                // These flags are read once, when the definitions are built.
                if (DalViewModel.IsCustomerPartNumberColumnVisible)
                {
                    // This column and the brand column are bound by property name strings rather
                    // than expressions. The customer part number selector receives this view
                    // model.
                    columnDefinitions.Add(new SpreadsheetColumnDefinition("CustomerPartNumber")
                    {
                        Header = MiviNor.Common.ClientLocalizableResources.Resource.CustomerPartNumber,
                        IsVisible = true,
                        IsSortable = true,
                        IsFilterable = true,
                        CellTemplateSelector = new CustomerPartNumberTemplateSelector(this)
                    });
                }

                // The brand column does not set IsSortable, so users can filter it but not sort
                // it.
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

                // The modified-date column is added whatever the two flags are, so it always
                // follows any optional columns and comes just before status.
                columnDefinitions.Add(new SpreadsheetColumnDefinition("ModifiedDate")
                {
                    Header = MiviNor.Common.ClientLocalizableResources.Resource.LastModifiedDate,
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    FilterDataType = ColumnDataType.Date,
                    CellTemplateSelector = new StringCellTemplateSelector("{0:d}")
                });

                // Status stays the last column, and its value can be changed from the cell.
                columnDefinitions.Add(AssemblyViewPresenter2.CreateStatusCellColumnTemplateSelector(filterable: true));

                // With both optional flags true, the list holds nine columns: checkbox, sequence,
                // description, catalogue number, order number, customer part number, brand,
                // modified date and status. With both flags false, it holds seven.
                return columnDefinitions;
        }
        #endregion
    }
}
