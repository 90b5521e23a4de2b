/*
 * Adapts a delegate into a cell selector. Each constructor stores one delegate. GetCellFor prefers
 * the CellParameters delegate, which also receives the spreadsheet row and the indentation level
 * (0 when IsDeepLevelAware is false); otherwise it calls the two-argument delegate with the row
 * model and column value.
 */
using System;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
	public class GenericCellTemplateSelector : ICellTemplateSelector, IDeepLevelAwareTemplateSelector
    {
        private readonly Func<NotifyObject, object, CellModelBase> _cellSelectorFunction;

        public GenericCellTemplateSelector(Func<NotifyObject, object, CellModelBase> cellSelectorFunction)
        {
            _cellSelectorFunction = cellSelectorFunction;
        }

	    private readonly Func<CellParameters, CellModelBase> _cellParametersFunction;

        public GenericCellTemplateSelector(Func<CellParameters, CellModelBase> cellParametersFunction)
	    {
		    _cellParametersFunction = cellParametersFunction;
	    }

	    public CellModelBase GetCellFor(SpreadSheetRow spreadSheetRow, NotifyObject dalRowModel, object columnValue)
        {
			if (_cellParametersFunction != null)
			{
				return _cellParametersFunction(new CellParameters
				{
					ColumnValue = columnValue,
					Row = spreadSheetRow,
					DalRowModel = dalRowModel,
					DeepLevel = IsDeepLevelAware ? DeepLevel : 0,
				});
			}
            else
			{
				return _cellSelectorFunction(dalRowModel, columnValue);
			}
        }

	    /// <summary>
	    /// Settable, and false unless the owner sets it.
	    /// </summary>
	    public bool CanRegenerateOnPropertyChange { get; set; }

		public int DeepLevel { get; set; }

	    public bool IsDeepLevelAware { get; set; } = true;
    }

	/// <summary>
	/// Bundles everything the CellParameters delegate gets for one cell.
	/// </summary>
	public struct CellParameters
	{
		public NotifyObject DalRowModel { get; set; }
		public object ColumnValue { get; set; }
		public SpreadSheetRow Row { get; set; }
		public int DeepLevel { get; set; }
	}
}
