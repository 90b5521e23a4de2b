/*
 * A nullable numeric value with a long count alongside it.
 */
namespace MiviNor.DataContractsInterface
{
    public interface INumericWithCount
    {
        decimal? Value { get; set; }
        long Count { get; set; }
    }
}
