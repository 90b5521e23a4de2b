/*
 * A settable record of one changed property: object id, ISO property id, symbol, export value and
 * edited value.
 */
namespace MiviNor.DataContractsInterface.McPropertyEdit
{
    public interface ZalveRoEditModifiedPropInfo
    {
        long ObjectId { get; set; }
        int IsoPropertyId { get; set; }
        string Symbol { get; set; }
        string PubExportValue { get; set; }
        string McEditValue { get; set; }
    }
}
