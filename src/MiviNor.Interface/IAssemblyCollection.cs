using System.Collections.Generic;

namespace MiviNor.Interface
{
    /// <summary>
    /// List of assemblies that is also a page of the navigation history.
    /// </summary>
    public interface IAssemblyCollection : IList<IToolAssembly>, IHistoryPage
    {
    }
}
