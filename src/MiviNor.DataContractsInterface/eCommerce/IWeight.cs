/*
 * Net weight as a number, with its unit given as text.
 */
namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IWeight
    {
        double NetWeight { get; }
        string WeightUnit { get; }
    }
}
