/*
 * Looks up a distributor from a URL string.
 */
namespace MiviNor.Client.Infrastructure.Services
{
    public interface IDistributorService
    {

        void FindDistributor(string distributorUrl);
    }
}
