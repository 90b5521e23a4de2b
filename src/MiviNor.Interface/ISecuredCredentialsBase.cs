/*
 * Base credentials plus a settable flag marking an internal account.
 */
using MiviNor.DataContractsInterface;

namespace MiviNor.Interface
{
    public interface ISecuredCredentialsBase : ICredentialsBase
    {
        bool IsInternalAccount { get; set; }
    }
}
