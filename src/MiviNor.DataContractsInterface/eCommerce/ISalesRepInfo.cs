/*
 * Phone and e-mail contacts for both the sales representative and the sales office.
 */
namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface ISalesRepInfo
    {
        string SalesRepPhoneNumber { get; }
        string SalesRepEmailAddress { get; }
        string SalesOfficePhoneNumber { get; }
        string SalesOfficeEmailAddress { get; }
    }
}
