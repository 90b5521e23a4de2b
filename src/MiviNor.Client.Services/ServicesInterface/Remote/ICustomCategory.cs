/*
 * Declares an empty interface with no members and no base interface.
 */
namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface ICustomCategory
    {
    }
}
