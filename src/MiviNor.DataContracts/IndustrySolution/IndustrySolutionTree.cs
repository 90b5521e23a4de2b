/*
 * Sends an industry solution tree in flat form: the nodes as one collection, parent-to-child links
 * as id pairs, the root node id and the last change time in UTC.
 */
using MiviNor.DataContractsInterface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.IndustrySolution;

namespace MiviNor.DataContracts.IndustrySolution
{
	[DataContract (Namespace = "MiviNor.DataContracts.IndustrySolution")]
    [KnownType(typeof(ObjectIdPair))]
    [KnownType(typeof(IndustrySolutionTreeNode))]
	public class IndustrySolutionTree : IIndustrySolutionTree
	{
		[DataMember]
		public DateTime LastModifiedUtc { get; set; }

		[DataMember]
		public long RootNodeId { get; set; }

		/// <summary>
		/// The tree shape lives only in these pairs; the nodes hold no references to each other.
		/// </summary>
		[DataMember]
		public IEnumerable<IObjectIdPair> ParentToChild { get; set; }

		[DataMember]
		public IEnumerable<IIndustrySolutionTreeNode> Nodes
		{
			get; set;
		}
	}
}
