/*
 * One drop-down entry: value, display description and image file name.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IDropDownListOption
    {
        string Value { get; }
        string Description { get; }
        string ImageFileName { get; }
    }
}
