/*
 * Exposes an int Level and a Children value typed only as object.
 */
namespace MiviNor.Client.Infrastructure.Data
{
    public interface IHierarchyLevel
    {
        int Level { get; }

        object Children { get; }
    }
}
