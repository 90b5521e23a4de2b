namespace MiviNor.DataContractsInterface.McSubscription
{
    /// <summary>
    /// This interface specifies the functionality of a store credit transaction.
    /// When the user pays for a new (chargeable) subscription using credit
    /// a new debit transaction will be created. Whereas when credit is applied to his past invoice (to reinstate)
    /// a new credit transaction will be created.
    /// </summary>
    public interface ZalveRoCreditTransaction : ZalveRoTransaction
    {
        /// <summary>
        /// Amount added or taken from store credit.
        /// </summary>
        decimal Cost { get; }
        int OrganizationId { get; }
    }
}
