/*
 * Splits replacement candidates for a tool product into connectable and non-connectable lists of
 * parent-child objects. It answers whether either list has entries or contains a given object id.
 * The constructor starts both lists empty so the checks work on a fresh instance; if a setter
 * assigns null, they throw.
 */
using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(ParentChildObject))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ToolProductReplacements : IToolProductReplacements
    {
        [DataMember]
        public List<IParentChildObject> ConnectableReplacements { get; set; }
        
        [DataMember]
        public List<IParentChildObject> NonConnectableReplacements { get; set; }

        public ToolProductReplacements()
        {
            ConnectableReplacements = new List<IParentChildObject>();
            NonConnectableReplacements = new List<IParentChildObject>();
        }

        public bool HasReplacements()
        {
            return HasConnectables() || HasNonConnectables();
        }

        public bool HasConnectables()
        {
            return ConnectableReplacements.Any();
        }

        public bool HasNonConnectables()
        {
            return NonConnectableReplacements.Any();
        }

        public bool ItemIsConnectable(long objectId)
        {
            // Matches on ObjectId only, so an id present in both lists makes ItemIsConnectable and
            // ItemIsNotConnectable both true.
            return ConnectableReplacements.Any(cr => cr.ObjectId == objectId);
        }

        public bool ItemIsNotConnectable(long objectId)
        {
            return NonConnectableReplacements.Any(cr => cr.ObjectId == objectId);
        }
    }
}
