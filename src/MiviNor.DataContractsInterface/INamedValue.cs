/*
 * A name with a nullable numeric value and a string value.
 */
namespace MiviNor.DataContractsInterface
{
    public interface INamedValue
    {
        string Name { get; set; }
        decimal? NumericValue { get; set; }
        string StringValue { get; set; }
    }
}
