/*
 * A named compatibility property list holding key strings and value strings as two separate lists.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Config;

namespace MiviNor.DataContractsInterface
{
    public interface IToolCompatibilityProperties
    {
        CompatibilityPropertyListName ListName { get; set; }
        List<string> KeyStrings { get; set; }
        List<string> Values { get; set; }
    }
}
