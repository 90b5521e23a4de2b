/*
 * Holds a long database key and an optional product-tree node it belongs to, both set only by the
 * constructor and exposed read-only through IObjectID; the node defaults to null.
 */
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.ServicesInterface.Types;

namespace MiviNor.Client.Services.Types
{
    public class ObjectID : IObjectID
    {
        private long _dbKey = -1;
        private ClientToolProductTreeNode _productNode;

        public long DbKey
        {
            get { return _dbKey; }
        }

        public ClientToolProductTreeNode ProductNode
        {
            get { return _productNode; }
        }

        public ObjectID(long dbKey, ClientToolProductTreeNode productNodeThisBelongsTo = null)
        {
            _dbKey = dbKey;
            _productNode = productNodeThisBelongsTo;
        }
    }
}
