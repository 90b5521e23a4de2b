/*
 * Supplies material lists and a default material choice to mobile screens, resolving the workpiece
 * material service from ApplicationObjectsProvider each time it is needed instead of holding it.
 * The two list getters apply the same filter to the service's material groups. The factory builds
 * an options view model and starts loading its options in the background. The extension picks one
 * entry from a selectable material list by falling back through three rules.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
using MiviNor.Common.Core;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.Common.ClientLocalizableResources;
using System.Threading.Tasks;

namespace MiviNor.CommonMobile.Helpers
{

    public static class MobileMaterialHelper
    {
        public static IWorkpieceMaterialService MaterialService => ApplicationObjectsProvider.Instance.Get<IWorkpieceMaterialService>();

        public static IList<IMaterialDescription> GetMaterialsForJobEdit()
        {
            var materials = MaterialService.GetMaterialGroups(null);
            // A null from the service is passed through unchanged; otherwise a new list keeps only
            // entries whose MajorMaterialGroup equals their own MaterialGroup.
            if (materials != null)
                materials =
                    materials.Where(p => p.MajorMaterialGroup.Equals(p.MaterialGroup))
                        .ToList();
            return materials;
        }

        /// <summary>
        /// Uses the same filter as GetMaterialsForJobEdit, so both return equal contents for the
        /// same service data.
        /// </summary>
        public static IList<IMaterialDescription> GetMaterialsForFilter()
        {
            var materials = MaterialService.GetMaterialGroups(null);
            if (materials != null)
                materials =
                    materials.Where(p => p.MajorMaterialGroup.Equals(p.MaterialGroup))
                        .ToList();
            return materials;
        }

        public static WorkpieceMaterialOptionsViewModel CreateWorkpieceMaterialOptionsViewModel(IWorkflowAggregator workflowAggregator)
        {
            var viewModel = new WorkpieceMaterialOptionsViewModel(
                new WorkpieceMaterialOptionsView(workflowAggregator),
                CreateWorkpieceMaterialService(),
                null);
            // ShowOptions runs on a thread-pool task that is not awaited, so the view model is
            // returned before its options are shown.
            Task.Factory.StartNew(() => viewModel.ShowOptions());
            return viewModel;
        }

        private static IWorkpieceMaterialService CreateWorkpieceMaterialService()
        {

            return ApplicationObjectsProvider.Instance.Get<IWorkpieceMaterialService>();
        }

        /// <summary>
        /// From the given material list, try select by IsSelected == true. Then try finding '-No preference-'.
        /// Otherwise returns first material
        /// </summary>
        public static ISelectableObject<IMaterialInfo> GetDefaultSelection(this IList<ISelectableObject<IMaterialInfo>> list)
        {
            // The fallbacks run in order: the first selected item, then the item whose description
            // is Resource.NoPreference, then the first item. An empty list yields null. Example:
            // with nothing selected and the no-preference entry third, the third entry is
            // returned.
            return list.FirstOrDefault(m => m.IsSelected) ?? list.FirstOrDefault(m => m.ObjectData.Description == Resource.NoPreference) ?? list.FirstOrDefault();
        }
    }
}
