using System.Collections.Generic;

namespace MiviNor.Interface.eCommerce
{
    /// <summary>
    /// List of orders that is also a page of the navigation history.
    /// </summary>
    public interface IOrderCollection : IList<IOrder>, IHistoryPage
    {
    }
}
