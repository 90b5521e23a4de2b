/*
 * Returns a list of distinct string values for the property named by propName.
 */
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Data
{
    public interface ICollectionFilterDistinctValues
    {
        List<string> GetCollectionDistinctValuesForProperty(string propName);
    }
}
