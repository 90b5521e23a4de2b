namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    using MiviNor.Client.Infrastructure.Managers;
    using MiviNor.CommonMobile.Presenters.ProductView;

    /// <summary>
    /// Selects cell models for spreadsheet rows.
    /// </summary>
    public interface ICellTemplateSelector
    {
        /// <summary>Gets a value indicating whether cells may be regenerated on property change.</summary>
        bool CanRegenerateOnPropertyChange { get; }

        /// <summary>
        /// Builds the cell model for a spreadsheet row, from the row, its model and the column
        /// value.
        /// </summary>
        CellModelBase GetCellFor(SpreadSheetRow row, NotifyObject model, object columnValue);
    }
}
