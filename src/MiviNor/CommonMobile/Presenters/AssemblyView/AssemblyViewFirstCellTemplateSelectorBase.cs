/*
 * Builds the first-column cell for each row of an assembly spreadsheet. GetCellFor tests the row
 * model in a fixed order: add-related-item rows, then misc tool groups, then any other assembly
 * node, and finally a plain string cell built from the column value. Subclasses supply the image
 * through GetImageForFirstColumn and may replace the text through GetTextForFirstCell. DeepLevel
 * and ShowExpandCollapse are set by the owner and decide indentation and dropdown state for every
 * cell built afterwards.
 */
using System;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.Infrastructure.Data;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
	public abstract class AssemblyViewFirstCellTemplateSelectorBase : ICellTemplateSelector, IDeepLevelAwareTemplateSelector
    {
		protected readonly IWorkflowAggregator WorkflowAggregator;
		private readonly Func<AddRelatedItemViewModel, System.Threading.Tasks.Task> _addRelatedItemClickFunction;

		/// <summary>
		/// Subclasses can clear this so writable misc items still get a read-only first cell.
		/// </summary>
		protected bool AllowEditableFirst = true;

        /// <summary>
        /// When false, dropdowns become Hidden and the indentation passed to FirstCellModel is 0.
        /// </summary>
        public bool ShowExpandCollapse { get; set; } = true;

        protected AssemblyViewFirstCellTemplateSelectorBase(IWorkflowAggregator workflowAggregator, Func<AddRelatedItemViewModel, System.Threading.Tasks.Task> addRelatedItemClickFunction)
        {
			WorkflowAggregator = workflowAggregator;
			_addRelatedItemClickFunction = addRelatedItemClickFunction;
        }

		protected abstract string GetImageForFirstColumn(AssemblyNodeViewModel row);

        public CellModelBase GetCellFor(SpreadSheetRow spreadSheetRow, Client.Infrastructure.Managers.NotifyObject row, object columnValue)
        {
			var addRelatedItemRow = row as AddRelatedItemViewModel;
			var assemblyMiscToolsGroupRow = row as AssemblyMiscToolsGroupViewModel;
			var assemblyNodeRow = row as AssemblyNodeViewModel;
			var miscItemRow = row as AssemblyMiscItemViewModel;
            // Example: with DeepLevel 3 and ShowExpandCollapse false, cells are built with
            // indentation 0.
            var deepLevel = ShowExpandCollapse ? DeepLevel : 0;

			if (addRelatedItemRow != null)
			{
				// AddRelatedItemViewModel derives from AssemblyNodeViewModel, so assemblyNodeRow is
				// this row when passed to the image lookup.
				return new AddRelatedItemCellModel(addRelatedItemRow.CatalogNumber, GetImageForFirstColumn(assemblyNodeRow),
					() =>
					{
						// The click starts the callback through TaskHelper and returns at once.
						// The Task that the callback returns is not awaited inside the started
						// action.
						TaskHelper.StartNew(() => { _addRelatedItemClickFunction(addRelatedItemRow); });
					});
			}

            if (assemblyMiscToolsGroupRow != null)
            {
				// Misc tool groups report Expanded whenever expand/collapse is shown, whatever
				// their child count.
				return new FirstCellModel(assemblyMiscToolsGroupRow.Text, ShowExpandCollapse ? DropDownState.Expanded : DropDownState.Hidden, deepLevel) { Image = GetImageForFirstColumn(assemblyNodeRow) };
            }

            if (assemblyNodeRow != null)
            {
				// Nodes with children start expanded, leaf nodes report Collapsed; both become
				// Hidden when expand/collapse is off.
				var dropdownState = ShowExpandCollapse ? assemblyNodeRow.Items.Count > 0
						? DropDownState.Expanded
						: DropDownState.Collapsed : DropDownState.Hidden;
                
				// Only misc items that are writable and not in the publisher catalog get an
				// editable catalog number, and only while AllowEditableFirst is set.
				if (miscItemRow != null && !miscItemRow.IsReadOnly && !miscItemRow.IsItemInPublisherCatalog && AllowEditableFirst)
                {
					return new EditableFirstCellModel(assemblyNodeRow.CatalogNumber, dropdownState, (s) =>
                    {
                        // An empty entry over an already empty number is ignored. For example,
                        // committing "" while CatalogNumber is null leaves it null instead of
                        // setting it.
                        if (string.IsNullOrEmpty(s) && string.IsNullOrEmpty(assemblyNodeRow.CatalogNumber))
                            return;
                        assemblyNodeRow.CatalogNumber = s;
                    }, DeepLevel)
                    { Image = GetImageForFirstColumn(assemblyNodeRow) };
                }

                // Rows whose model is an AssemblyViewModel are drawn bold.
                return new FirstCellModel(GetTextForFirstCell(assemblyNodeRow), dropdownState, deepLevel)
                {
					Image = GetImageForFirstColumn(assemblyNodeRow),
					IsBold = row is AssemblyViewModel
                };
            }

            // Rows that are not assembly nodes just show the raw column value.
            return new StringCellModel(columnValue);
        }

	    /// <summary>
	    /// Prefixes the image name with the brand folder. For example, Brand "B" with ImageName
	    /// "x.png" gives "B/x.png". A null or empty ImageName gives "", and a null Brand falls back
	    /// to the workflow's current brand.
	    /// </summary>
	    protected string GetImageFromImageName(AssemblyNodeViewModel assemblyNodeViewModel)
	    {
		    var catalogNumberImage = assemblyNodeViewModel.ImageName;
		    var brand = assemblyNodeViewModel.Brand ?? WorkflowAggregator.CurrentBrand;

		    if (!string.IsNullOrEmpty(catalogNumberImage))
			    catalogNumberImage = brand + "/" + catalogNumberImage;
		    return catalogNumberImage ?? "";
	    }

	    protected virtual string MiscItemImage(AssemblyMiscToolsGroupViewModel miscItemRow)
		{
			return miscItemRow.ItemImage.UriToMobileImagePath();
		}

		/// <summary>
		/// Indentation level for the cells built next; set by the owner through
		/// IDeepLevelAwareTemplateSelector.
		/// </summary>
		public int DeepLevel { get; set; }

		protected virtual string GetTextForFirstCell(AssemblyNodeViewModel assemblyNode)
        {
			return assemblyNode.CatalogNumber;
        }

		/// <summary>
		/// Always true here, whereas the checkbox selector returns false.
		/// </summary>
		public bool CanRegenerateOnPropertyChange => true;
		public bool IsDeepLevelAware { get; set; } = true;
	}
}
