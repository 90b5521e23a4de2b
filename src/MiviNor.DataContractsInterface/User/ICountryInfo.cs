/*
 * Country entry with a short id and code, plus EU membership and whether VAT validation needs
 * extra information.
 */
namespace MiviNor.DataContractsInterface.User
{
    public interface ICountryInfo
    {
        short Id { get; }
        string Code { get; }
        string Name { get; }
        bool IsCountryInEU { get; }
        bool IsAdditionalInfoRequiredForVatValidation { get; }
    }
}
