using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Workholding assembly list that can be added to a History, shown by its localized name.
    /// </summary>
    public class WorkholdingAssemblyCollection : List<IToolAssembly>, IWorkholdingAssemblyCollection
    {
        public WorkholdingAssemblyCollection (
            IEnumerable<IToolAssembly> toolAssemblies)
        {
            // A null or empty input leaves the list empty instead of throwing.
            if (toolAssemblies != null && toolAssemblies.Any())
            {
                AddRange (toolAssemblies);
            }
        }

        /// <summary>
        /// This class can only occur in a History and never as root, but has to implement the IHistoryPage as
        /// it will be added to the History.
        /// </summary>
        public bool IsRootPage => false;

        public override string ToString ()
        {
            // Returns the localized list title, not the contents.
            return Resource.WorkholdingList;
        }
    }
}
