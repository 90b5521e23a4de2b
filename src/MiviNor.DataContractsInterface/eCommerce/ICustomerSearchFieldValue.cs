namespace MiviNor.DataContractsInterface.eCommerce
{
    /// <summary>
    /// Value of <see cref="ICustomerSearchField"/>.
    /// Note: property Text is reserved for Customer Number, Inquiry Number or Purchase Order Number.
    /// Property Option is reserved for Distributor, Division or Sales Organization.
    /// </summary>
    public interface ICustomerSearchFieldValue: ICustomerSearchField
    {
        string Text { get; }
        IFieldOption Option { get; }
    }
}
