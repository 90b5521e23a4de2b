/*
 * Describes an items source for the machine adapter advisor. It carries the brand and name handed
 * to ItemsSourceInfo, a wrapped source info and the property groups to be filled. Groups starts as
 * null until a caller sets it, and no code here assigns SourceInfo.
 */
using System.Collections.Generic;
using MiviNor.Common;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Enumerations;
using Enum = MiviNor.Enumerations.Enum;
using MiviNor.Interface.ApplicationData;

namespace MiviNor.Data
{
    public class AdapterAdvisorPropertiesSourceInfo : ItemsSourceInfo, IAdapterAdvisorPropertiesSourceInfo
    {
        #region Properties
        public IItemsSourceInfo SourceInfo { get; private set; }

        /// <summary>
        /// Groups to be filled with property unique value  
        /// </summary>
        public IList<IMachiningFeaturePropertyGroupOfProperties> Groups { get; set; }
        #endregion

        #region Ctors

        public AdapterAdvisorPropertiesSourceInfo(Enum.Brand brand, string name) : base(brand, name)
        {
        }
        #endregion

        #region Overrides of Object
        /// <summary>
        /// Returns string representation of AdapterAdvisorPropertiesSourceInfo type
        /// </summary>
        /// <returns>AdapterAdvisorPropertiesSourceInfo</returns>
        public override string ToString()
        {
            // Returns the same localized advisor title for every instance, whatever name was
            // passed to the constructor.
            return ClientLocalizableResources.Resource.MachineAdapterAdvisor;
        }
        #endregion
    }
}
