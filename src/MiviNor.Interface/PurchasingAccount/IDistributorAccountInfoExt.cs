namespace MiviNor.Interface.PurchasingAccount
{
    /// <summary>
    /// Distributor account details on top of the purchasing account contract. All three values are
    /// free strings with no format enforced here.
    /// </summary>
    public interface IDistributorAccountInfoExt : IPurchasingAccountInfoExt
    {
        /// <summary>
        /// Email used to send emails to.
        /// </summary>
        string DistributorEmailAddress { get; set; }
        /// <summary>
        /// Code used in the facilities as the customer code.
        /// </summary>
        string CustomerCode { get; set; }
        /// <summary>
        /// Description of where this goes in the facility.
        /// </summary>
        string Description { get; set; }

    }
}
