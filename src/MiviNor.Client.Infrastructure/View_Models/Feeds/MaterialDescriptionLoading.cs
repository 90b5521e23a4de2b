/*
 * Placeholder material description shown while data loads: Name is the localized loading text,
 * Info and DisplayMaterialGroup are always null, and the other two strings are plain settable
 * values.
 */
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Infrastructure.View_Models.Feeds
{
    public class MaterialDescriptionLoading : IMaterialDescriptionExt
    {
        public IMaterialDescription Info => null;

        public string DisplayMaterialGroup => null;

        public string Name => Resource.LoadingData;

        public string MaterialStandard { get; set; }

        public string MaterialName { get; set; }
    }
}
