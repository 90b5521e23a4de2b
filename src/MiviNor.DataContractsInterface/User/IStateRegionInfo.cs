/*
 * State or region entry with a short id and code, carrying the short id of its country.
 */
namespace MiviNor.DataContractsInterface.User
{
    public interface IStateRegionInfo
    {
        short Id { get; }
        string Code { get; }
        string Name { get; }
        short CountryId { get; }
    }
}
