/*
 * Root history page for quick search that holds product and node sequences, either of which is
 * null when omitted; the sequences are stored as given, not enumerated, and ToString supplies the
 * localized Search text.
 */
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Data
{
    public class QuickSearchSourceInfo : IQuickSearchSourceInfo
    {
        public IEnumerable<IQuickSearchProductInfo> ProductList { get; private set; }
        public IEnumerable<IQuickSearchNodeInfo> NodeList { get; private set; }

        public QuickSearchSourceInfo(IEnumerable<IQuickSearchProductInfo> productList = null, IEnumerable<IQuickSearchNodeInfo> nodeList = null)
        {
            this.ProductList = productList;
            this.NodeList = nodeList;
        }

        #region IHistoryPage Members

        public bool IsRootPage
        {
            get { return true; }
        }

        public override string ToString()
        {
            return LocalizedResources.Get(LocalizedResources.Tags.Search);
        }
        #endregion

    }
}
