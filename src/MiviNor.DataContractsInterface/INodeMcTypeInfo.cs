/*
 * Read-only tool type labels for a node under several schemes named Mc, Nsm, Din, Gtc and Iso,
 * with Iso id, code, name and class fields.
 */
namespace MiviNor.DataContractsInterface
{
    public interface INodeMcTypeInfo
    {
        string McTypeDescription { get; }
        int ToolTypeMapId { get; }
        string McToolType { get; }
        string NsmToolType { get; }
        string DinToolType { get; }
        string GtcGroup { get; }
        int IsoToolTypeId { get; }
        string IsoToolTypeName { get; }
        string IsoToolTypeCode { get; }
        string IsoClassHierarchy { get; }
        string IsoClassPreferredName { get; }
        string IsoClassBsuCode { get; }
        string GtcGenericVersion { get; }
    }
}
