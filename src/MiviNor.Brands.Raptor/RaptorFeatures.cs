/*
 * Raptor's feature set, inheriting every default feature without changes.
 */
using MiviNor.Brands.Remote;

namespace MiviNor.Brands.Raptor
{
    public class RaptorFeatures : DefaultFeatures
    {
        public RaptorFeatures()
        {
        }
    }
}
