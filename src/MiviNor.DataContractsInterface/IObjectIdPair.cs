/*
 * A settable pair of long ids, first and second.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IObjectIdPair
    {
        long FirstId { get; set; }
        long SecondId { get; set; }
    }
}
