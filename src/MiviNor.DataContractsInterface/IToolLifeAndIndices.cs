/*
 * Tool life figures for a part tool life type: a single tool count, actual and maximum cutting
 * time and index count, and a maximum re-cut adjustment.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IToolLifeAndIndices
    {
        long PartToolLifeTypeId { get; set; }
        short SingleToolCount { get; set; }
        float ActualCuttingTime { get; set; }
        float ActualIndexCount { get; set; }
        float MaximumCuttingTime { get; set; }
        float MaximumIndexCount { get; set; }
        float MaximumReCutAdjustment { get; set; }
    }
}
