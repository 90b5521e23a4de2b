/*
 * One property's export value, its edited value and the export value at the time of the edit; only
 * the edited value can be set.
 */
namespace MiviNor.DataContractsInterface.McPropertyEdit
{
    public interface ZalveRoEditPropInfo
    {
        int IsoPropertyId { get; }
        string Symbol { get; }
        string PubExportValue { get; }
        string McEditValue { get; set; }
        string PubExportValueAtMcEdit { get; }
    }
}
