/*
 * Minimal recipient identity: name, id, sales organization and default flag.
 */
namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IRecipientInfoBase
    {
        string Name { get; }
        string RecipientId { get; }
        string SalesOrganization { get; }

        bool IsDefault { get; }
    }
}
