using System.Collections.Generic;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// List of the features of a job that is also a page of the navigation history.
    /// </summary>
    public class FeatureCollection : List<IFeature>, IFeatureCollection
    {
        public FeatureCollection() { }

        /// <summary>
        /// A null source leaves the list empty.
        /// </summary>
        public FeatureCollection(IEnumerable<IFeature> features)
        {
            if (features != null)
                AddRange(features);
        }

        public bool IsRootPage => false;

        public override string ToString()
        {
            return Resource.Features;
        }
    }
}
