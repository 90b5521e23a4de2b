using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    /// <summary>
    /// Builds the first cell as a sequence number indented by the current DeepLevel, which the
    /// creator raises and lowers during nesting.
    /// </summary>
    public class SequenceNumberTemplateSelector : ICellTemplateSelector, IDeepLevelAwareTemplateSelector
    {
        /// <summary>
        /// Returns true, Template is dynamic
        /// </summary>
        public bool CanRegenerateOnPropertyChange => true;

        /// <summary>
        /// Returns true, Template is deep level aware
        /// </summary>
        public bool IsDeepLevelAware { get; set; } = true;

        /// <summary>
        /// The creator resets this to 0 before each build and adjusts it around each level of child
        /// rows.
        /// </summary>
        public int DeepLevel { get; set; }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SequenceNumberTemplateSelector()
        {
        }

        /// <summary>
        /// Returns a FirstCellModel from the data associated with the given KeyValueModel Properties <see cref="FirstCellModel"/>
        /// </summary>
        /// <param name="spreadSheetRow">The row on which to add the Template Selector</param>
        /// <param name="row">The row on which to add the Template Selector</param>
        /// <param name="columnValue">The value associated with the TepmplateSelector which is used for for the order number</param>
        /// <returns></returns>
        public CellModelBase GetCellFor(SpreadSheetRow spreadSheetRow, NotifyObject row, object columnValue)
        {
            // Misc tools groups get an empty, collapsed first cell, and this check runs before the
            // assembly node check.
            if (row is AssemblyMiscToolsGroupViewModel)
            {
                return new FirstCellModel("", DropDownState.Collapsed, DeepLevel);
            }
            var assemblyNode = row as AssemblyNodeViewModel;
            if (assemblyNode != null)
            {
                // Nodes with children start with an expanded arrow; nodes without children get no
                // expander.
                var dropDownState = (assemblyNode.Items.Count > 0) ? DropDownState.Expanded : DropDownState.Hidden;

                // Only AssemblyViewModel rows show a sequence number and bold text; other assembly
                // nodes get null text.
                return new FirstCellModel((row as AssemblyViewModel)?.SequenceForDisplay.ToString(), dropDownState, DeepLevel)
                {
                    Image = "",
                    Value = (row as AssemblyViewModel)?.SequenceForDisplay,
                    IsBold = row is AssemblyViewModel
                };
            }

            return new StringCellModel(columnValue);
        }
    }
}
