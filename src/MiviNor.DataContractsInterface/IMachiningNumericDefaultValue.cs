/*
 * Nullable default numeric value for a machining parameter.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IMachiningNumericDefaultValue
    {
        decimal? Value { get; set; }
    }
}
