/*
 * Adds no members to IMachiningFeatureNode; it only marks leaf nodes.
 */
namespace MiviNor.DataContractsInterface.MachiningFeature
{
    public interface IMachiningFeatureLeafNode : IMachiningFeatureNode
    {
    }
}
