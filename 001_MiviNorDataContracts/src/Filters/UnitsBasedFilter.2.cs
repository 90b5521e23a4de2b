using System.Collections.Generic;

using System.Runtime.Serialization;

using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.Filters;

using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;

namespace MiviNor.DataContracts.Filters
{
    /// <summary>
    /// One filter in a single unit system, with its value range, values and current selection.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.Filters")]
    [KnownType(typeof(PropertyValueInformation))]
    [KnownType(typeof(PropertyValueInformationBase))]
    public class UnitsBasedFilter : IUnitsBasedFilter
    {
        [DataMember] public Units Units { get; set; }
        [DataMember] public string FieldUnits { get; set; }
        /// <summary>
        /// PropId is sent as this int; the property below is only a cast.
        /// </summary>
        [DataMember] private int _filterPropertyId;
        public PropId FilterPropertyId
        {
            get => (PropId)_filterPropertyId;
            set => _filterPropertyId = (int)value;
        }
        [DataMember] public string Name { get; set; }
        /// <summary>
        /// Range bounds as decimal, so unit values keep exact digits.
        /// </summary>
        [DataMember] public decimal LowValue { get; set; }
        [DataMember] public decimal HighValue { get; set; }
        [DataMember] public IList<IPropertyValueInformation> ValuesInformation { get; set; }
        /// <summary>
        /// True when ValuesInformation holds only some of the possible values.
        /// </summary>
        [DataMember] public bool ValuesInformationIsPartial { get; set; }
        [DataMember] public string CheckedValue { get; set; }
        [DataMember] public IList<IPropertyValueInformationBase> CurrentValueInformation { get; set; }
        [DataMember] public bool SingleValueMatchesAll { get; set; }
        [DataMember] public PropertyType PropertyType { get; set; }
        /// <summary>
        /// Needed so the type can be built empty.
        /// </summary>
        public UnitsBasedFilter()
        {
        }
        /// <summary>
        /// Copies from another filter; the lists are assigned by reference, so both filters share
        /// them. A null filter throws.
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
