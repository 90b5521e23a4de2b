/*
 * A preferred location: name, description and image id.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IPreferredItemLocation
    {
        string Name { get; }
        string Description { get; }
        int ImageId { get; }
    }
}
