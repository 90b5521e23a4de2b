/*
 * Stores an item's net weight as a double together with its unit label; both are fixed by the
 * constructor and have private setters.
 */
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.Data.eCommerce
{
    public class Weight : IWeight
    {
        #region Constructors
        public Weight(double netWeight, string weightUnit)
        {
            NetWeight = netWeight;
            WeightUnit = weightUnit;
        }
        #endregion
        #region Properties
        public double NetWeight { get; private set; }
        public string WeightUnit { get; private set; }
        #endregion
    }
}
