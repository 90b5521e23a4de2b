/*
 * Describes one export job option within a group, with the file types and enum values offered
 * under it; IsSelected is its only settable member.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Shop;

namespace MiviNor.DataContractsInterface.ExportJob
{
    public interface IExportJobOption
    {
        string Name { get; }
        long OptionId { get; }
        ExportJobOptionGroup GroupType { get; }
        bool IsSelected { get; set; }

        IList<IFileTypeOption> FileTypes { get; }
        IList<IEnumValueOption> EnumValues { get; }
    }
}
