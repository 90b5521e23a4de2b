/*
 * Declares no members, so any type can implement it freely.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IErrorResult
    {
    }
}
