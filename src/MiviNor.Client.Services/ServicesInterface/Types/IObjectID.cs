
/*
 * Declares an object id exposed as a read-only long database key.
 */
namespace MiviNor.Client.ServicesInterface.Types
{
    public interface IObjectID
    {
        long DbKey { get; }
    }
}
