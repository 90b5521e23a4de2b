/*
 * List of tool assemblies that starts empty or from a sequence, is never a root page, and displays
 * as the localized Tools label.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Interface;
namespace MiviNor.Data
{
    public class AssemblyCollection : List<IToolAssembly>, IAssemblyCollection
    {

        public AssemblyCollection() { }

        public AssemblyCollection(IEnumerable<IToolAssembly> toolAssemblies)
        {
            // Null or empty input leaves the list empty.
            if (toolAssemblies != null && toolAssemblies.Any())
                AddRange(toolAssemblies);
        }

        public bool IsRootPage { get { return false; } }

        public override string ToString()
        {
            return LocalizedResources.Get(LocalizedResources.Tags.Tools);
        }
    }
}
