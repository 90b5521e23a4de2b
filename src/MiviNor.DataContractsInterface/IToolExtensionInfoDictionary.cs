/*
 * Declares no members; implementing it requires nothing of a type.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IToolExtensionInfoDictionary
    {
    }
}
