/*
 * Extends PropertyValueInformationBase with tool item counts and standard material details. The
 * constructors can start empty, copy every field from another IPropertyValueInformation, or take
 * the base fields from an IPropertyValueInformationBase and the extra fields from arguments.
 */
namespace MiviNor.DataContracts
{
    using MiviNor.DataContractsInterface;
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class PropertyValueInformation : PropertyValueInformationBase, IPropertyValueInformation
    {
        #region IPropertyValueInformation members

        [DataMember]
        public int ToolItemCount { get; set; }

        [DataMember]
        public int DistinctToolItemCount { get; set; }

        [DataMember]
        public Nullable<int> StandardMaterialId { get; set; }

        [DataMember]
        public string MaterialStandard { get; set; }

        #endregion

        public PropertyValueInformation()
        {
        }

        /// <summary>
        /// The base constructor copies the inherited fields first, and then the four fields
        /// declared here are read from the same source; a null source fails either there or on the
        /// first read below.
        /// </summary>
        public PropertyValueInformation(IPropertyValueInformation propertyValueInfo) :
            base(propertyValueInfo)
        {
            ToolItemCount = propertyValueInfo.ToolItemCount;
            DistinctToolItemCount = propertyValueInfo.DistinctToolItemCount;
            StandardMaterialId = propertyValueInfo.StandardMaterialId;
            MaterialStandard = propertyValueInfo.MaterialStandard;
        }

        /// <summary>
        /// Counts default to 0 and material fields to null, so passing only a base instance gives
        /// zero counts and no standard material.
        /// </summary>
        public PropertyValueInformation(IPropertyValueInformationBase propertyValueInfoBase, int toolItemCount = 0, int distinctToolItemCount = 0,
                                        Nullable<int> stdMaterialId = null, string materialStandard = null)
            : base(propertyValueInfoBase)
        {
            ToolItemCount = toolItemCount;
            DistinctToolItemCount = distinctToolItemCount;
            StandardMaterialId = stdMaterialId;
            MaterialStandard = materialStandard;
        }
    }
}
