/*
 * Serializable description of a typed property: names, units, precision, range and visibility
 * flags, grouping, and links to parent and unit-partner properties. Property ids are kept as ints
 * in serialized fields and exposed as PropId or nullable PropId through converting properties, so
 * the wire holds numbers while callers use the enum. The static Create factory takes raw ints and
 * shorts and casts them into their enum types.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class TypedProperty : ITypedProperty
    {
        [DataMember]
        public string Callout { get; set; }

        [DataMember]
        public string ColumnName { get; set; }

        [DataMember]
        public string DatabaseGeneralSpec { get; set; }

        [DataMember]
        public string FieldUnits { get; set; }

        [DataMember]
        public bool HasEnumValues { get; set; }

        [DataMember]
        public bool? IsVisibleFilter { get; set; }

        [DataMember]
        public bool MultiLanguage { get; set; }

        [DataMember]
        public bool MultiValued { get; set; }

        [DataMember]
        public int? MaxCharacters { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Nullable int backing for ParentPropertyId; only this field, not the PropId property, is
        /// serialized.
        /// </summary>
        [DataMember]
        private int? _parentPropertyId;

        [DataMember]
        public byte? NumericPrecision { get; set; }

        [DataMember]
        public byte? NumericScale { get; set; }

        /// <summary>
        /// Null maps to null in both directions; any other value is cast, so an int with no named
        /// PropId member still round-trips unchanged.
        /// </summary>
        public PropId? ParentPropertyId {
            get { return (PropId?)_parentPropertyId; }
            set { _parentPropertyId = value == null ? (int?)null : (int)value; }
        }

        [DataMember]
        public bool PlusMinusSign { get; set; }
        
        /// <summary>
        /// Private backing for PropertyId with no initializer, so an instance deserialized without
        /// this member reads as (PropId)0.
        /// </summary>
        [DataMember]
        int _propertyId;

        /// <summary>
        /// Reads and writes go straight through the int field, so setting this property is how
        /// callers fill the serialized id.
        /// </summary>
        public PropId PropertyId {
            get { return (PropId)_propertyId; }
            set { _propertyId = (int)value; }
        }

        [DataMember]
        public PropertyType PropertyType { get; set; }

        // Typed properties can have a group assigned (Physical, Metal Cutting, etc.)
        [DataMember]
        public PropertyGroup PropertyGroupId { get; set; }

        // Typed properties can have a subgroup assigned (Mechanical, Manufacturing, etc.)
        [DataMember]
        public PropertySubGroup PropertySubGroupId { get; set; }

        /// <summary>
        /// Nullable int backing for UnitPartnerPropertyId, serialized in place of the PropId
        /// property.
        /// </summary>
        [DataMember]
        private int? _unitPartnerPropertyId;

        /// <summary>
        /// Same null-preserving conversion as ParentPropertyId.
        /// </summary>
        public PropId? UnitPartnerPropertyId {
            get { return (PropId?)_unitPartnerPropertyId; }
            set { _unitPartnerPropertyId = value == null ? (int?)null : (int)value; }
        }

        [DataMember]
        public bool ValueIsRange { get; set; }

        [DataMember]
        public Units Units { get; set; }

        [DataMember]
        public short? IsoIndex { get; set; }

        /// <summary>
        /// Static readonly and not a data member, so all instances share it and it is never part of
        /// a serialized object.
        /// </summary>
        public readonly static DateTime LastFileSerializationFormatChangeUtc = new DateTime(2018, 6, 21, 0, 0, 0, DateTimeKind.Utc);

        
        /// <summary>
        /// Factory method that builds a TypedProperty from raw values, translating
        /// the numeric ids into their enum types.
        /// </summary>
        public static TypedProperty Create(string callout,
            string columnName,
            string databaseGeneralSpec,
            string fieldUnits,
            bool hasEnumValues,
            bool? isVisibleFilter,
            bool multiLanguage
            , bool multiValued,
            int? maxCharacters,
            string name,
            byte? numericPrecision,
            byte? numericScale,
            int? parentPropertyId,
            int? unitPartnerPropertyId,
            bool plusMinusSign,
            int propertyId,
            short propertyTypeId,
            short propertyGroupId,
            short propertySubGroupId,

            bool valueIsRange,

            Units units,

            short? isoIndex
            )
        {
            // Casts each numeric id straight to its enum, so a number with no named member is kept
            // as that number rather than rejected. Nullable ids stay null; for example,
            // parentPropertyId null gives ParentPropertyId null, and 5 gives (PropId)5. The short
            // type, group and subgroup ids widen through the cast.
            return
                new TypedProperty
                {
                    #region Just Copy these values

                    Callout = callout,
                    ColumnName = columnName,
                    DatabaseGeneralSpec = databaseGeneralSpec,
                    FieldUnits = fieldUnits,
                    HasEnumValues = hasEnumValues,
                    IsVisibleFilter = isVisibleFilter,
                    MultiLanguage = multiLanguage,
                    MultiValued = multiValued,
                    MaxCharacters = maxCharacters,
                    Name = name,
                    NumericPrecision = numericPrecision,
                    NumericScale = numericScale,

                    #endregion

                    #region needs translation

                    ParentPropertyId = parentPropertyId == null ? (PropId?)null : (PropId)parentPropertyId,

                    PlusMinusSign = plusMinusSign,
                
                    #endregion

                    #region readonly

                    PropertyId = (PropId)propertyId,
                    PropertyType = (PropertyType)propertyTypeId,
                    PropertyGroupId = (PropertyGroup)propertyGroupId,
                    PropertySubGroupId = (PropertySubGroup)propertySubGroupId,
                    UnitPartnerPropertyId = unitPartnerPropertyId == null ? (PropId?)null : (PropId)unitPartnerPropertyId,
                    ValueIsRange = valueIsRange,
                    
                    #endregion

                    Units = units,
                    IsoIndex = isoIndex
                };
        }
    }
}
