/*
 * A code and value pair that forms one field option.
 */
namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IFieldOption
    {
        string Code { get; }
        string Value { get; }
    }
}
