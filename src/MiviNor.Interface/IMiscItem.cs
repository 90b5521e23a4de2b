/*
 * Exposes a miscellaneous item through its read-only Info record.
 */
using MiviNor.DataContractsInterface;

namespace MiviNor.Interface
{
    public interface IMiscItem
    {
        IMiscItemInfo Info { get;  }
    }
}
