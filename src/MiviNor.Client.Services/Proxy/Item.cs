/*
 * Represents a leaf entry that carries only the ID passed to its base.
 */
using MiviNor.Client.Serializable.Api;

namespace MiviNor.Client.Services.Proxy
{
    public class Item : ItemBase
    {
        #region Constructor

        public Item(long id)
            : base(id)
        {
        }

        #endregion
    }
}
