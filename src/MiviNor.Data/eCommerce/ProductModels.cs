/*
 * Holds read-only eCommerce contract data: the phone and email contacts for a sales rep and a
 * sales office, and a quantity paired with the date it becomes available. Each class sets its
 * values once in the constructor, and private setters stop callers from changing them afterward.
 */
using System;
using MiviNor.DataContractsInterface.eCommerce;
namespace MiviNor.Data.eCommerce
{
    public class SalesRepInfo : ISalesRepInfo
    {
        #region Properties

        public string SalesRepPhoneNumber { get; private set; }

        public string SalesRepEmailAddress { get; private set; }

        public string SalesOfficePhoneNumber { get; private set; }

        public string SalesOfficeEmailAddress { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Arguments are stored exactly as given, with no checks, so null or empty strings pass
        /// through.
        /// </summary>
        public SalesRepInfo(string salesRepPhoneNumber, string salesRepEmailAddress, string salesOfficePhoneNumber, string salesOfficeEmailAddress)
        {
            SalesRepPhoneNumber = salesRepPhoneNumber;
            SalesRepEmailAddress = salesRepEmailAddress;
            SalesOfficePhoneNumber = salesOfficePhoneNumber;
            SalesOfficeEmailAddress = salesOfficeEmailAddress;
        }

        #endregion
    }

    public class Availability : IAvailability
    {
        #region Properties

        /// <summary>
        /// A double, so fractional amounts fit; the constructor applies no range check, so zero or
        /// negative values are kept as passed.
        /// </summary>
        public double AvailableQuantity { get; private set; }

        public DateTime AvailableOnDate { get; private set; }

        #endregion

        #region Constructor

        public Availability(double availableQuantity, DateTime availableOnDate)
        {
            AvailableQuantity = availableQuantity;
            AvailableOnDate = availableOnDate;
        }

        #endregion
    }
}
