/*
 * Adds a settable sequence count to a database object.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IFeatureTreeNodeSequenceCount: IDatabaseObject
    {
        int SequenceCount { get; set; }
    }
}
