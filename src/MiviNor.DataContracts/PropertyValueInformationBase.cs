/*
 * Holds a property value as an optional number, string and description, plus image ids keyed by
 * image size. The constructors either start empty, take the four values directly, or read them
 * from any IPropertyValueInformationBase.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Pub;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class PropertyValueInformationBase : IPropertyValueInformationBase
    {
        [DataMember]
        public decimal? NumericValue { get; set; }

        [DataMember]
        public string StringValue { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public Dictionary<ImageSize, int> Images { get; set; }

        public PropertyValueInformationBase()
        {
        }

        public PropertyValueInformationBase(decimal? numericValue, string stringValue, string description, Dictionary<ImageSize, int> images)
        {
            Images = images;
            Description = description;
            StringValue = stringValue;
            NumericValue = numericValue;
        }

        /// <summary>
        /// Reads the four interface members and passes them to the value constructor. The Images
        /// dictionary reference is shared rather than duplicated, and a null argument throws
        /// NullReferenceException.
        /// </summary>
        public PropertyValueInformationBase(IPropertyValueInformationBase propValInfoBase) : this(propValInfoBase.NumericValue, propValInfoBase.StringValue, propValInfoBase.Description, propValInfoBase.Images)
        {
        }
    }
}
