#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;

#endregion

namespace MiviNor.Common.DrateDex
{
    /// <summary>
    /// Provides IObjectPropertyValue accessor methods that implement common search capabilities.
    /// </summary>
    /// <typeparam name="T">The the filtered result type that represents O-A-V objectProperty nd language values.</typeparam>
    public abstract class ObjectPropertyValueAccessorGeneric<T> where T : IObjectPropertyValue
    {
        #region Types

        /// <summary>
        /// Generic O-A-V object property hashed container, by hashable compound of:
        /// ObjectKey -> PropertyId -> Sequence#, LanguageId .. where ObjectKey (int64) is commonly {TypeId, DataVersionId, MasterDataId}       
        /// </summary>
        protected readonly Dictionary<ObjectPropertyKey, T> _valuesByObjectProperty;

        /// <summary>
        /// For representing filtered collection as alternate/reduced representation.
        /// </summary>
        protected IEnumerable<long> _objectIds;

        // alternate value collections
        protected IEnumerable<PropId> _propertyIds;

        /// <summary>
        /// Gets the filtered values.
        /// </summary>
        public List<T> Values
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the filtered values ObjectId "keys" as alternate/reduced representation.
        /// </summary>
        public IEnumerable<long> ObjectIds => _objectIds ?? (_objectIds = Values.DenullOpt().Select(o => o.ObjectId).Distinct());

        /// <summary>
        /// Gets the filtered values PropertyId "keys" as alternate/reduced representation.
        /// </summary>
        public IEnumerable<PropId> PropertyIds => _propertyIds ?? (_propertyIds = Values.DenullOpt().Select(o => o.PropertyId).Distinct());

        /// <summary>
        /// Indexes the values. Language-sequence values are keyed by their own sequence and language;
        /// a value of a multi-valued property takes the next index of its run of adjacent values for
        /// the same object and property; any other value is keyed without sequence or language, and
        /// a duplicate key there throws.
        /// </summary>
        protected ObjectPropertyValueAccessorGeneric(List<T> valuesOpt, HashSet<PropId> multiValuedPropertiesOpt)
        {
            Values = valuesOpt;
            _valuesByObjectProperty = new Dictionary<ObjectPropertyKey, T>();
            var isLanguageSequence = typeof(T) == typeof(IObjectPropertyLanguageSequenceValue);
            var currentObjectId = -1L;
            var currentPropId = (PropId)(-1);
            var currentSequenceIndex = 0;
            foreach (var value in valuesOpt ?? new List<T>())
            {
                if (isLanguageSequence)
                {
                    var v = (IObjectPropertyLanguageSequenceValue)value;
                    _valuesByObjectProperty.Add(new ObjectPropertyKey(v.ObjectId, v.PropertyId, v.Sequence, v.LanguageId), value);
                }
                else if (multiValuedPropertiesOpt == null || !multiValuedPropertiesOpt.Contains(value.PropertyId))
                {
                    _valuesByObjectProperty.Add(new ObjectPropertyKey(value.ObjectId, value.PropertyId), value);
                }
                else
                {
                    if (currentObjectId != value.ObjectId || currentPropId != value.PropertyId)
                    {
                        currentSequenceIndex = 0;
                        currentObjectId = value.ObjectId;
                        currentPropId = value.PropertyId;
                    }
                    _valuesByObjectProperty[new ObjectPropertyKey(value.ObjectId, value.PropertyId, currentSequenceIndex++, null)] = value;
                }
            }
        }

        #endregion
        #region Type extended property value accessors    

        /// <summary>
        /// Default property value accessor that takes the value stored without sequence or language.
        /// </summary>
        public bool TryGet(long objectId, PropId propertyId, out T valueOut)
        {
            // The key holds neither sequence nor language, so this finds only a value stored with
            // both unset; a sequenced or language-specific value with the same object and property
            // is a different key and is not found.
            return _valuesByObjectProperty.TryGetValue(new ObjectPropertyKey(objectId, propertyId, default(int?), default(LanguageId?)), out valueOut);
        }

        /// <summary>
        /// Provides an accessor that lets the caller specify an optional sequence.  It will return false if the
        /// property path does not exist.
        /// </summary>
        public bool TryGet(long objectId, PropId propertyId, int? sequence, out T valueOut)
        {
            // Language is always null here, so a value stored under a language never matches, even
            // when the sequence agrees.
            return _valuesByObjectProperty.TryGetValue(new ObjectPropertyKey(objectId, propertyId, sequence, null), out valueOut);
        }

        /// <summary>
        /// Provides an accessor that lets the caller specify an optional sequence or language.  It will return false if the
        /// property path does not exist.
        /// </summary>
        public bool TryGet(long objectId, PropId propertyId, int? sequence, LanguageId? languageId, out T valueOut)
        {
            return _valuesByObjectProperty.TryGetValue(new ObjectPropertyKey(objectId, propertyId, sequence, languageId),
                out valueOut);
        }

        /// <summary>
        /// Provides an accessor that lets the caller query language.  It will return false if the
        /// property path does not exist. 
        /// </summary>
        public bool TryGet(long objectId, int propertyId, LanguageId languageId, out T valueOut)
        {
            // The int property id is only cast to PropId; no check is made that it names a defined
            // property.
            return TryGet(objectId, (PropId)propertyId, languageId, out valueOut);
        }

        /// <summary>
        /// Provides an accessor that lets the caller specify a language.  It will return false if the
        /// property path does not exist.
        /// </summary>
        public bool TryGet(long objectId, PropId propertyId, LanguageId languageId, out T valueOut)
        {
            // The language goes into the constructor position that the other overloads fill with a
            // sequence, so this builds a different key than TryGet(objectId, propertyId, null,
            // languageId) and the two lookups need not find the same entry.
            return _valuesByObjectProperty.TryGetValue(new ObjectPropertyKey(objectId, propertyId, languageId, null),
                out valueOut);
        }

        #endregion
        #region Typed filter accessors

        /// <summary>
        ///     Gets the NumericValue of a property for a single language_id and single sequence.
        /// </summary>
        public bool TryGetNumeric(long objectId, int propertyId, out decimal? decimalOut, int? sequenceOpt = null)
        {
            return TryGetNumeric(objectId, (PropId)propertyId, out decimalOut, sequenceOpt);
        }

        /// <summary>
        ///     Gets the NumericValue of a property for a single language_id and single sequence.
        /// </summary>
        public bool TryGetNumeric(long objectId, PropId propertyId, out decimal? decimalOut, int? sequenceOpt = null)
        {
            T value;
            // A found value still counts as success when its NumericValue is null, so a true
            // result with a null decimalOut means the entry exists but holds no number.
            if (TryGet(objectId, propertyId, sequenceOpt, out value))
            {
                decimalOut = value.NumericValue;

                return true;
            }

            decimalOut = null;

            return false;
        }

        /// <summary>
        ///     Gets the NumericValue of a property for a single language_id and single sequence, else null if not found.
        /// </summary>
        public decimal? GetNumericElseNull(long objectId, int propertyId, int? sequenceOpt = null)
        {
            decimal? outValue;
            TryGetNumeric(objectId, (PropId)propertyId, out outValue, sequenceOpt);

            return outValue;
        }

        /// <summary>
        ///     Gets the NumericValue of a property for a single language_id and single sequence, else null if not found.
        /// </summary>
        public decimal? GetNumericElseNull(long objectId, PropId propertyId, int? sequenceOpt = null)
        {
            decimal? outValue;
            TryGetNumeric(objectId, propertyId, out outValue, sequenceOpt);

            return outValue;
        }

        /// <summary>
        ///     Gets the NumericValue of a property for a single language_id and single sequence, else return default(ENUM).
        /// </summary>
        public E GetEnumElseDefault<E>(long objectId, PropId propertyId, int? sequenceOpt = null) where E : struct
        {
            decimal? outValue;
            TryGetNumeric(objectId, propertyId, out outValue, sequenceOpt);

            // The decimal is cut to int before the enum cast, so 3.7 gives the member with value
            // 3; a value outside int range throws, and an int with no matching member still casts
            // without error. E must be an enum backed by int, or the unboxing cast throws at run
            // time.
            return outValue.HasValue ? (E)(object)(int)outValue.Value : default(E);
        }

        /// <summary>
        /// Gets the StringValue of a property for a single language_id and single sequence.
        /// </summary>
        public bool TryGetString(long objectId, int propertyId, out string stringOut, int? sequenceOpt = null)
        {
            return TryGetString(objectId, (PropId)propertyId, out stringOut, sequenceOpt);
        }

        /// <summary>
        /// Gets the StringValue of a property for a single language_id and single sequence.
        /// </summary>
        public bool TryGetString(long objectId, PropId propertyId, out string stringOut, int? sequenceOpt = null)
        {
            T value;
            // As with the numeric form, a found entry with a null StringValue returns true with a
            // null string.
            if (TryGet(objectId, propertyId, sequenceOpt, out value))
            {
                stringOut = value.StringValue;

                return true;
            }

            stringOut = null;

            return false;
        }

        /// <summary>
        /// Gets the string value of a property for a single language_id and single sequence.
        /// </summary>
        public bool TryGetString(long objectId, int propertyId, LanguageId languageId, out string stringOut)
        {
            return TryGetString(objectId, (PropId)propertyId, languageId, out stringOut);
        }

        /// <summary>
        /// Gets the string value of a property for a single language_id and single sequence.
        /// </summary>
        public bool TryGetString(long objectId, PropId propertyId, LanguageId languageId, out string stringOut)
        {
            T value;
            if (TryGet(objectId, propertyId, languageId, out value))
            {
                stringOut = value.StringValue;

                return true;
            }

            stringOut = null;

            return false;
        }

        /// <summary>
        /// Gets the StringValue of a property for a single language_id and single sequence, else null if not found.
        /// </summary>
        public string GetStringElseNull(long objectId, int propertyId, int? sequenceOpt = null)
        {
            string outValue;
            TryGetString(objectId, (PropId)propertyId, out outValue, sequenceOpt);

            return outValue;
        }

        /// <summary>
        /// Gets the StringValue of a property for a single language_id and single sequence, else null if not found.
        /// </summary>
        public string GetStringElseNull(long objectId, PropId propertyId, int? sequenceOpt = null)
        {
            string outValue;
            TryGetString(objectId, propertyId, out outValue, sequenceOpt);

            return outValue;
        }

        /// <summary>
        /// Gets the StringValue of a property for a single language_id and single sequence, else null if not found.
        /// </summary>
        public string GetStringElseNull(long objectId, int propertyId, LanguageId languageId)
        {
            string outValue;
            TryGetString(objectId, (PropId)propertyId, languageId, out outValue);

            return outValue;
        }

        /// <summary>
        /// Gets the StringValue of a property for a single language_id and single sequence, else null if not found.
        /// </summary>
        public string GetStringElseNull(long objectId, PropId propertyId, LanguageId languageId)
        {
            string outValue;
            TryGetString(objectId, propertyId, languageId, out outValue);

            return outValue;
        }

        /// <summary>
        ///     Gets the DateTime of a property for a single language_id and single sequence.
        /// </summary>
        public bool TryGetDateTime(long objectId, int propertyId, out DateTime? dateTimeOut, int? sequenceOpt = null)
        {
            return TryGetDateTime(objectId, (PropId)propertyId, out dateTimeOut, sequenceOpt);
        }

        /// <summary>
        ///     Gets the DateTime of a property for a single language_id and single sequence.
        /// </summary>
        public bool TryGetDateTime(long objectId, PropId propertyId, out DateTime? dateTimeOut, int? sequenceOpt = null)
        {
            T value;
            if (TryGet(objectId, propertyId, sequenceOpt, out value))
            {
                // A found entry with no DateValue returns true with a null date.
                dateTimeOut = value.DateValue;

                return true;
            }

            dateTimeOut = null;

            return false;
        }

        /// <summary>
        ///     Gets the DateTime of a property for a single language_id and single sequence, else null if not found.
        /// </summary>
        public DateTime? GetDateTimeElseNull(long objectId, int propertyId, int? sequenceOpt = null)
        {
            DateTime? outValue;
            TryGetDateTime(objectId, (PropId)propertyId, out outValue, sequenceOpt);

            return outValue;
        }

        /// <summary>
        ///     Gets the DateTime of a property for a single language_id and single sequence, else null if not found.
        /// </summary>
        public DateTime? GetDateTimeElseNull(long objectId, PropId propertyId, int? sequenceOpt = null)
        {
            DateTime? outValue;
            TryGetDateTime(objectId, propertyId, out outValue, sequenceOpt);

            return outValue;
        }


        /// <summary>
        /// Gets a list of values for a property across any language_id but ordered by sequence
        /// </summary>
        public List<decimal?> GetNumerics(long objectId, int propertyId)
        {
            return GetNumerics(objectId, (PropId)propertyId);
        }

        /// <summary>
        /// Gets a list of values for a property across any language_id but ordered by sequence
        /// </summary>
        public List<decimal?> GetNumerics(long objectId, PropId propertyId)
        {
            // GetList stops at the first missing sequence, so with sequences 0, 1 and 3 stored
            // only the values for 0 and 1 come back.
            return GetList(objectId, propertyId, null, v => v.NumericValue);
        }


        /// <summary>
        /// Gets a list of numeric values from the held values without following sequence.
        /// </summary>
        public List<decimal?> GetNumericsSkipSequence(long objectId, PropId propertyId)
        {
            // The language argument is always null here, and the helper it calls does not filter
            // on it.
            return GetListSkipSequence<decimal?>(objectId, propertyId, null, v => v.NumericValue);
        }
        
        /// <summary>
        /// Gets a list of string values for a property, language_id, ordered by sequence
        /// </summary>
        public List<string> GetStrings(long objectId, int propertyId, LanguageId? languageIdOpt = null)
        {
            return GetStrings(objectId, (PropId)propertyId, languageIdOpt);
        }

        /// <summary>
        /// Gets a list of strings for a property, language_id, ordered by sequence
        /// </summary>
        public List<string> GetStrings(long objectId, PropId propertyId, LanguageId? languageIdOpt = null)
        {
            return GetList(objectId, propertyId, languageIdOpt, v => v.StringValue);
        }

        /// <summary>
        /// Gets a list of dates for a property across any language but ordered by sequence
        /// </summary>
        public List<DateTime?> GetDates(long objectId, int propertyId)
        {
            return GetDates(objectId, (PropId)propertyId);
        }

        /// <summary>
        /// Gets a list of dates for a property across any language but ordered by sequence
        /// </summary>
        public List<DateTime?> GetDates(long objectId, PropId propertyId)
        {
            return GetList(objectId, propertyId, null, v => v.DateValue);
        }

        /// <summary>
        /// Gets the list for a property, language and then sequence order, using getProperty lambda to select specific property value
        /// </summary>
        public List<U> GetList<U>(long objectId, int propertyId, LanguageId? languageId, Func<T, U> getProperty)
        {
            return GetList(objectId, (PropId)propertyId, languageId, getProperty);
        }

        /// <summary>
        /// Gets the list for a property, language and then sequence order, using getProperty lambda to select specific property value
        /// </summary>
        public List<U> GetList<U>(long objectId, PropId propertyId, LanguageId? languageId, Func<T, U> getProperty)
        {
            var out_ArrayOut = new List<U>();

            var sequence = 0;
            T value;
            // The sequence goes into the constructor position that TryGet(objectId, propertyId,
            // sequence, languageId) uses for language, so the keys it tries follow that slot
            // order.
            while (_valuesByObjectProperty.TryGetValue(new ObjectPropertyKey(objectId, propertyId, languageId, sequence), out value))
            {
                out_ArrayOut.Add(getProperty(value));
                // Counting starts at 0 and stops at the first gap, so an unsequenced value or any
                // value after a gap is never returned.
                sequence++;
            }

            return out_ArrayOut;
        }

        /// <summary>
        /// Gets a list from property extents that skips sequence
        /// </summary>
        public List<U> GetListSkipSequence<U>(long objectId, PropId propertyId, LanguageId? languageId, Func<T, U> getProperty)
        {
            var out_ArrayOut = new List<U>();

            // Every held value of the given object and property is added whatever its language;
            // the order is the dictionary's enumeration order.
            foreach (var keyValuePair in _valuesByObjectProperty)
            {
                if (keyValuePair.Value.ObjectId != objectId || keyValuePair.Value.PropertyId != propertyId)
                {
                    continue;
                }

                out_ArrayOut.Add(getProperty(keyValuePair.Value));
            }

            return out_ArrayOut;
        }

        /// <summary>
        /// Gets the ordered list of object property values.
        /// If t.MultiLanguage is false then the language_id is ignored.
        /// If t.MultiLanguage is true and there is a second languageId to try given a null return on the first language_id then the second languageId gets tried.
        /// </summary>
        public List<T> GetList(long objectId, ITypedProperty property, LanguageId? languageId = null, LanguageId? altLanguageId = null)
        {
            List<T> values;
            if (!property.MultiLanguage)
            {
                values = GetList(objectId, property.PropertyId);
            }
            else
            {
                values = GetList(objectId, property.PropertyId, languageId);
                // The comparison is false when altLanguageId is null, so the fallback runs only
                // for a set language whose numeric value is above 0, and only when the first
                // language found nothing.
                if (!values.Any() && altLanguageId > LanguageId.Undefined)
                {
                    values = GetList(objectId, property.PropertyId, altLanguageId);
                }
            }
            return values;
        }

        /// <summary>
        /// Gets the list of values for a property and language, first the unsequenced value and then in sequence order
        /// </summary>
        public List<T> GetList(long objectId, PropId propertyId, LanguageId? languageId = null)
        {
            var outList = new List<T>();

            int? sequence;
            // The first pass looks up the unsequenced key, then the sequence steps through 0, 1, 2
            // and so on; null ?? -1 plus 1 gives 0.
            for (sequence = null; true; sequence = (sequence ?? -1) + 1)
            {
                T value;
                _valuesByObjectProperty.TryGetValue(new ObjectPropertyKey(objectId, propertyId, languageId, sequence),
                    out value);

                // A missing unsequenced value does not end the loop, so the sequenced values are
                // still gathered; the loop ends at the first missing sequence, so values after a
                // gap are skipped.
                if (value != null)
                {
                    outList.Add(value);
                }
                else
                {
                    // Only a sequenced miss breaks out; without this check a missing unsequenced
                    // value would leave the list empty before sequence 0 was tried.
                    if (sequence.HasValue)
                    {
                        break;
                    }
                }
            }

            return outList;
        }

        #endregion       
    }
}
