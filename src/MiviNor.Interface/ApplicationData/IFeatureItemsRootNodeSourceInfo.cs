/*
 * Feature root node source info that can be updated from an IMachiningFeatureNode.
 */
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.Interface.ApplicationData
{
    public interface IFeatureItemsRootNodeSourceInfo: IFeatureItemsNodeSourceInfo
    {
        void UpdateFeatureNode(IMachiningFeatureNode featureNode);
    }
}
