/*
 * Defines four named options with explicit numeric values zero through three.
 */
namespace MiviNor.Common
{
    public enum ReturnNullCsv
    {
        Never = 0,
        WhenNull = 1,
        WhenNullOrEmpty = 2,
        ThrowIfNull = 3
    }
}
