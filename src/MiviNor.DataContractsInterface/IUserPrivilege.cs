/*
 * Pairs one privilege id with the brand it applies to.
 */
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContractsInterface
{
    public interface IUserPrivilege
    {
        PrivilegeId PrivilegeId { get; }
        Brand BrandId { get; }
    }
}
