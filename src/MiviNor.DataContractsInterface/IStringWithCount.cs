/*
 * Pairs a settable string value with a settable 64-bit count.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IStringWithCount
    {
        string Value { get; set; }
        long Count { get; set; }
    }
}
