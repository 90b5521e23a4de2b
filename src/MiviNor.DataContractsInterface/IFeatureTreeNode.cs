/*
 * A feature tree node: a database object with a sequence count, class name, description, image and
 * rule ids, and property id to callout pairs.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    /// <summary>
    /// Used by Opi only
    /// </summary>
    public interface IFeatureTreeNode: IFeatureTreeNodeSequenceCount, IDatabaseObject
    {
        string FeatureClassName { get; set; }
        string FeatureDescription { get; set; }
        int FeatureImageId { get; set; }
        int RuleId { get; set; }

        IEnumerable<IEntityIdNamePair> PropertyIdCalloutPairs { get; set; }
    }
}
