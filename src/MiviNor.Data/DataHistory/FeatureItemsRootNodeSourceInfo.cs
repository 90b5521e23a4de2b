/*
 * Marks the top entry of the feature items tree: it reports itself as the root page, shows a
 * localized tool advisor title from ToString, and replaces the base's fixed node with a settable
 * one that UpdateFeatureNode can swap later.
 */
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface;

namespace MiviNor.Data.DataHistory
{
    public class FeatureItemsRootNodeSourceInfo : FeatureItemsNodeSourceInfo, IFeatureItemsRootNodeSourceInfo
    {
        public FeatureItemsRootNodeSourceInfo(IMachiningFeatureNode featureNode) : base(featureNode)
        {
            // Needed because the base constructor only fills its own field, which the overriding
            // property hides.
            FeatureNode = featureNode;
        }

        public FeatureItemsRootNodeSourceInfo()
        {
        }

        /// <summary>
        /// Auto-property replacing the base's read-only behaviour; the constructor sets it too.
        /// </summary>
        public override IMachiningFeatureNode FeatureNode { get; set; }

        public override bool IsRootPage => true;

        private string _name = LocalizedResources.Get(LocalizedResources.Tags.ToolAdvisor);

        public void UpdateFeatureNode(IMachiningFeatureNode featureNode)
        {
            FeatureNode = featureNode;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
