/*
 * Marks a machining feature node as a leaf; it adds no members, so only its type tells it apart.
 */
using MiviNor.DataContractsInterface.MachiningFeature;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.MachiningFeature
{
	[DataContract (Namespace = "MiviNor.DataContracts.MachiningFeature")]
	public class MachiningFeatureLeafNode : MachiningFeatureNode, IMachiningFeatureLeafNode
	{
	}
}
