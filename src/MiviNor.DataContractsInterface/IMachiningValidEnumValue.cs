/*
 * Allowed enum values as strings, with separate lists of language-specific descriptions and image
 * ids.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IMachiningValidEnumValue
    {
        List<string> ValidEnumValues { get; set; }
        List<string> ValidEnumLangSpecDescriptions { get; set; }
        List<int> ValidEnumImageIds { get; set; }
    }
}
