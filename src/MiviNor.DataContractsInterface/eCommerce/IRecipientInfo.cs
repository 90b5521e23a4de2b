/*
 * Adds personal details, distribution channel and division, payment terms, a shipping address and
 * counts of users, orders and quotes to the base recipient's name, id and sales organization.
 */
namespace MiviNor.DataContractsInterface.eCommerce
{
    /// <summary>
    /// An ordering customer or payee.
    /// </summary>
    public interface IRecipientInfo : IRecipientInfoBase
    {
        string Title { get; }
        string FirstName { get; }
        string LastName { get; }
        string EmailAddress { get; }
        string DistributionChannel { get; }
        string Division { get; }
        string PaymentTerms { get; }
        IShippingAddress ShippingAddress { get; } 
        int NumberOfUsers { get; }
        int NumberOfOrders { get; }
        int NumberOfQuotes { get; }
    }
}
