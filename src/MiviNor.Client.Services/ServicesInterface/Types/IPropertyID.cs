/*
 * Declares a property id as a marker interface with no members.
 */
namespace MiviNor.Client.ServicesInterface.Types
{
    public interface IPropertyID
    {
    }
}
