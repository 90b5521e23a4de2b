/*
 * Names the kinds of taxed item, with Undefined as value 0.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum TaxItemType
    {
        Undefined       = 0,
        Tool            = 1,
        Shipping        = 2,
    }
}
