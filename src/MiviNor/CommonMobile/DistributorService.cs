/*
 * Supplies the mobile IDistributorService implementation, whose FindDistributor takes a
 * distributor URL and returns no value.
 */
using MiviNor.Client.Infrastructure.Services;



namespace MiviNor.CommonMobile
{
    public class DistributorService : IDistributorService
    {
        public void FindDistributor(string distributorUrl)
        {

        }
    }
}
