/*
 * Identifies a distributor only by its e-mail address.
 */
namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IDistributorInfo
    {
        string EmailAddress { get; }
    }
}
