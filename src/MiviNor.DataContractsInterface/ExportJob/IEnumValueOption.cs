/*
 * One selectable enum value of an export job option, with its display name and selection state.
 */
using MiviNor.Enumerations.Shop;

namespace MiviNor.DataContractsInterface.ExportJob
{
    public interface IEnumValueOption : System.ICloneable
    {
        ExportJobOptionEnumValueDefinition Value { get; }
        string Name { get; }
        bool IsSelected { get; }
    }
}
