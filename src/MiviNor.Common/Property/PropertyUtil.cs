/*
 * Tells whether an id is one of the two catalogue properties, the language-id list or the term
 * list; every other id gives false.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.Property
{
    public static class PropertyUtil
    {
        public static bool IsCatalogProperty(PropId key)
        {
            switch (key)
            {
                case PropId.CatalogueLanguageIdList:
                case PropId.CatalogueTermList:
                    return true;
            }

            return false;
        }
    }
}
