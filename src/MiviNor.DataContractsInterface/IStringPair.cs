/*
 * Holds two settable strings as an ordered pair.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IStringPair
    {
        string FirstString { get; set; }
        string SecondString { get; set; }
    }
}
