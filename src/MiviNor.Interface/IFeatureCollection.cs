using System.Collections.Generic;

namespace MiviNor.Interface
{
    /// <summary>
    /// List of the features of a job that is also a page of the navigation history.
    /// </summary>
    public interface IFeatureCollection : IList<IFeature>, IHistoryPage
    {
    }
}
