namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    using MiviNor.Client.Infrastructure.Data;
    using MiviNor.CommonMobile.Presenters.ProductView;

    /// <summary>
    /// Defines interface for registering custom cell providers in SpreadsheetViewModel
    /// </summary>
    public interface ISpreadsheetCellProvider
    {
        /// <summary>
        /// Checked first, to see whether this provider handles the row and column value.
        /// </summary>
        bool IsApplicable(KeyValueModel row, object columnValue);

        /// <summary>
        /// Only called for rows and values where IsApplicable returned true.
        /// </summary>
        ISpreadSheetCellModel CreateCellFor(KeyValueModel row, object columnValue);
    }
}
