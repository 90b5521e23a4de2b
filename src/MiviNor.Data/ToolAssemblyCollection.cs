/*
 * A list of tool assemblies that starts with the given items, or empty when the source is null or
 * empty, and shows the localized tool list title as its text.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Data
{
    public class ToolAssemblyCollection : List<IToolAssembly>, IToolAssemblyCollection
    {
        public ToolAssemblyCollection(IEnumerable<IToolAssembly> toolAssemblies)
        {
            // Null input yields an empty list rather than an exception.
            if (toolAssemblies != null && toolAssemblies.Any())
            {
                // ReSharper disable once PossibleMultipleEnumeration
                AddRange(toolAssemblies);
            }
        }

        public bool IsRootPage => false;

        public override string ToString()
        {
            return Resource.ToolList;
        }
    }
}
