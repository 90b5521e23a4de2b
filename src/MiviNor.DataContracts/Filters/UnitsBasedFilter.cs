/*
 * Serializable filter on one property in given units: a low and high value, known values, current
 * values and how a single value is treated. The enum-typed property id travels as a private int
 * field. A copy constructor builds an instance from any IUnitsBasedFilter. KnownType entries let
 * the serializer carry the concrete value information types in the interface-typed lists.
 */
namespace MiviNor.DataContracts.Filters
{
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.Filters;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Oav;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.Filters")]
    [KnownType(typeof(PropertyValueInformation))]
    [KnownType(typeof(PropertyValueInformationBase))]
    public class UnitsBasedFilter : IUnitsBasedFilter
    {
        [DataMember]
        public Units Units { get; set; }

        [DataMember]
        public string FieldUnits { get; set; }

        /// <summary>
        /// The DataMember attribute makes the serializer write this private field, so the property
        /// id goes over the wire as a plain int rather than as the enum.
        /// </summary>
        [DataMember]
        private int _filterPropertyId;
        /// <summary>
        /// Both accessors only cast, so an int with no named PropId member still round-trips
        /// unchanged.
        /// </summary>
        public PropId FilterPropertyId
        {
            get
            {
                return (PropId)_filterPropertyId;
            }
            set
            {
                _filterPropertyId = (int)value;
            }
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ToolTip { get; set; }

        [DataMember]
        public int? ImageId { get; set; }

        [DataMember]
        public decimal LowValue { get; set; }

        [DataMember]
        public decimal HighValue { get; set; }

        [DataMember]
        public IList<IPropertyValueInformation> ValuesInformation { get; set; }

        [DataMember]
        public bool ValuesInformationIsPartial { get; set; }

        [DataMember]
        public string CheckedValue { get; set; }

        [DataMember]
        public IList<IPropertyValueInformationBase> CurrentValueInformation { get; set; }

        [DataMember]
        public bool SingleValueMatchesAll { get; set; }

        [DataMember]
        public PropertyType PropertyType { get; set; }

        /// <summary>
        /// A new filter starts with ValuesInformationIsPartial set to true. DataContractSerializer
        /// does not run this constructor when deserializing, so there the flag comes from the
        /// message.
        /// </summary>
        public UnitsBasedFilter()
        {
            ValuesInformationIsPartial = true;
        }


        /// <summary>
        /// Copies the assigned members from the source; ToolTip and ImageId are not assigned and
        /// keep their defaults. The lists are copied by reference, so both filters share the same
        /// ValuesInformation and CurrentValueInformation instances. A null filter throws
        /// NullReferenceException on the first read.
        /// </summary>
        public UnitsBasedFilter(IUnitsBasedFilter filter)
        {
            Units = filter.Units;
            FieldUnits = filter.FieldUnits;
            Name = filter.Name;
            LowValue = filter.LowValue;
            HighValue = filter.HighValue;
            ValuesInformation = filter.ValuesInformation;
            ValuesInformationIsPartial = filter.ValuesInformationIsPartial;
            CheckedValue = filter.CheckedValue;
            CurrentValueInformation = filter.CurrentValueInformation;
            SingleValueMatchesAll = filter.SingleValueMatchesAll;
            PropertyType = filter.PropertyType;
            FilterPropertyId = filter.FilterPropertyId;
        }
    }
}
