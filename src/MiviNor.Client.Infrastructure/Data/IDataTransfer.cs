/*
 * Transfers between two non-generic IList instances, source and target.
 */
using System.Collections;

namespace MiviNor.Client.Infrastructure.Data
{
    public interface IDataTransfer
    {
        void Transfer(IList source, IList target);
    }
}
