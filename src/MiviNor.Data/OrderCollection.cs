/*
 * Order list that doubles as a non-root history page; it inherits all List behavior, and ToString
 * shows a fixed, unlocalized "Orders" label.
 */
using System.Collections.Generic;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Data;

using LocalizedResources_t = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.Data
{
    public class OrderCollection : List<IOrder>, IOrderCollection
    {
        #region IHistoryPage Members

        public bool IsRootPage
        {
            get { return false; }
        }

        public OrderCollection()
            : base()
        { }
        public OrderCollection(IEnumerable<IOrder> orders)
            : base()
        {
            // AddRange copies the sequence once; a null sequence throws ArgumentNullException.
            AddRange(orders);
        }
        #endregion

        public override string ToString()
        {
            return "Orders";
        }
    }
}
