/*
 * Tells whether an id is CatalogId or StandardCatalogId; every other id gives false.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.DrateDex.Property
{
     public static class PropertyUtil
    {
        public static bool IsCatalogProperty(PropId key)
        {
            return key == PropId.CatalogId || key == PropId.StandardCatalogId;
        }
    }
}
