/*
 * Queries the material service for workpiece materials, material standards, materials per standard
 * and material specification numbers. Run goes through Execute and reports to the handler given at
 * construction. The other methods call the service directly on the caller's thread: they either
 * return the result or pass it to a callback before returning.
 */
using MiviNor.Client.Serializable.Api;
using System;
using System.Collections.Generic;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Client.ServicesInterface.Settings;

namespace MiviNor.Client.Services.Tasks
{
    public class TaskGetWorkpieceMaterials : TaskToolSelection
    {
        private readonly Action<ItemBase, IList<IMaterialDescription>> _foundItemHandler;

        public TaskGetWorkpieceMaterials(
          IApplicationObjectsProvider applicationObjectsProvider, 
          Action<ItemBase, IList<IMaterialDescription>> foundItemHandler, 
          IApplicationSettings applicationSettings,
          Action completedHandler = null, 
          Action<Exception> exceptionHandler = null) 
          : base(applicationObjectsProvider, completedHandler, exceptionHandler, applicationSettings)
          {
			    _foundItemHandler = foundItemHandler;
		  }

        /// <summary>
        /// The item is not part of the query; it is only passed back to the handler alongside the
        /// materials.
        /// </summary>
        public void Run(ItemBase item)
        {
            Execute(() =>
			{
			    IList<IMaterialDescription> materials =
				  ToolClient.MiviNorClient.MaterialServiceClient
						    .FindWorkpieceMaterials(AppSettings.CurrentBrand, null);
                _foundItemHandler?.Invoke(item, materials);
            });
        }

        /// <summary>
        /// The service call is made even when the callback is null, since only the invocation is
        /// null-guarded.
        /// </summary>
        public void GetMaterialStandardsAsync(Action<IList<string>> materialStandardsLoaded)
        {
            materialStandardsLoaded?.Invoke(ToolClient.MiviNorClient.MaterialServiceClient.GetMaterialStandardNames(AppSettings, Brand.None));
        }

        /// <summary>
        /// Runs the same query as Run but returns the list directly, without Execute or the
        /// handler.
        /// </summary>
        public IList<IMaterialDescription> GetMaterialGroups()
        {
            return ToolClient.MiviNorClient.MaterialServiceClient.FindWorkpieceMaterials(AppSettings.CurrentBrand, null);
        }

        public IList<string> GetMaterialStandards()
        {
            return ToolClient.MiviNorClient.MaterialServiceClient.GetMaterialStandardNames(AppSettings, Brand.None);
        }

        /// <summary>
        /// materialsLoaded is called without a null check, so it must be supplied. It receives the
        /// standard back together with that standard's materials.
        /// </summary>
        public void GetMaterialsByStandardAsync(string standard, Action<string, IList<string>> materialsLoaded)
        {
            materialsLoaded(standard, ToolClient.MiviNorClient.MaterialServiceClient.GetMaterialByStandards(standard, Brand.None));
        }

        public IList<string> GetMaterialsByStandard(string standard)
        {
            return ToolClient.MiviNorClient.MaterialServiceClient.GetMaterialByStandards(standard, Brand.None);
        }

        public IList<int> GetMaterialSpecification(string materialStandard, string materialName, decimal hardnessLowLimit, decimal hardnessHighLimit, HardnessScale hardnessScale)
        {
            return ToolClient.MiviNorClient.MaterialServiceClient.GetMaterialSpecificationNumber(AppSettings, materialStandard, materialName, hardnessLowLimit, hardnessHighLimit, hardnessScale);
        }
    }
}
