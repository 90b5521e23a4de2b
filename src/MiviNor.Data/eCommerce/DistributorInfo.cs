/*
 * Wraps a single distributor email address, assigned once by the constructor and readable
 * afterwards but not changeable from outside.
 */
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.Data.eCommerce
{
    public class DistributorInfo : IDistributorInfo
    {
        #region Constructors
        public DistributorInfo(string emailAddress)
        {
            EmailAddress = emailAddress;
        }
        #endregion
        #region Properties
        public string EmailAddress { get; private set; }
        #endregion
    }
}
