/*
 * Indexes a list of object-property values in a dictionary when the accessor is built, so callers
 * can look up a single value, a language-specific value or an ordered run of values by object id
 * and property id. The constructor picks one of three key layouts: sequence and language taken
 * from the values themselves, a plain object+property key, or generated sequence numbers for
 * properties named as multi-valued. The typed getters funnel into TryGet or GetArray and then read
 * NumericValue, StringValue or DateValue from the hit. The int-propertyId overloads only cast to
 * PropId and delegate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using MiviNor.Common.Core;

namespace MiviNor.Common {
	public abstract class ObjectPropertyValueAccessorGeneric<T>
		where T : IObjectPropertyValue {
		/// <summary>
		/// Filled only in the constructor; every lookup in the class reads it.
		/// </summary>
		private readonly Dictionary<ObjectPropertyKey, T> _valuesByObjectProperty;
		public IList<T> Values { get; private set; }
		private IEnumerable<long> _objectIds;
		public IEnumerable<long> ObjectIds {
			// Caches the deferred Select/Distinct query rather than its results, so each
			// enumeration reruns it over Values.
			get { return _objectIds == null ? (_objectIds = Values.DenullOpt().Select(o => o.ObjectId).Distinct()) : _objectIds; }
		}
		private IEnumerable<PropId> _propertyIds;
		public IEnumerable<PropId> PropertyIds {
			get { return _propertyIds == null ? (_propertyIds = Values.DenullOpt().Select(o => o.PropertyId).Distinct()) : _propertyIds; }
		}
		protected ObjectPropertyValueAccessorGeneric(IList<T> values, HashSet<PropId> multiValuedPropertiesOpt = null) {
			// The language-sequence branch runs only when T is exactly
			// IObjectPropertyLanguageSequenceValue, not a type implementing it; its keys carry
			// each value's own Sequence and LanguageId.
			Values = values;
			// ReSharper disable once PossibleNullReferenceException
			if (typeof (T) == typeof (IObjectPropertyLanguageSequenceValue))
				_valuesByObjectProperty =
					values.Cast<IObjectPropertyLanguageSequenceValue>().ToDictionary(v => new ObjectPropertyKey(v.ObjectId, v.PropertyId, v.Sequence, v.LanguageId), v => (T)v);
			else { // if it's id+propertyId-unique even for multi-values...
				// With no multi-valued properties, each value needs a distinct object+property
				// pair, since ToDictionary throws ArgumentException on a duplicate key.
				if (multiValuedPropertiesOpt == null || !multiValuedPropertiesOpt.Any()) _valuesByObjectProperty = values.ToDictionary(v => new ObjectPropertyKey(v.ObjectId, v.PropertyId), v => v);
					// if some properties will have multiple values to be compressed in order...
				else {
					// NOTE: *not* using ToDictionary() here, because it will crash on duplicates when constructing
					// the accessor, which could have other problems in the application.
					_valuesByObjectProperty = new Dictionary<ObjectPropertyKey, T>();
					// Track the previous multi-valued value's object and property; the -1 starting
					// values make the first one open a new run.
					var currentObjectId = -1L;
					var currentPropId = (PropId)(-1);
					var currentSequenceIndex = 0;
					// Single-valued properties are stored through the indexer, so a later
					// duplicate replaces an earlier one instead of throwing.
					foreach (var value in values) {
						// ReSharper disable once PossibleNullReferenceException
						if (!multiValuedPropertiesOpt.Contains(value.PropertyId)) _valuesByObjectProperty[new ObjectPropertyKey(value.ObjectId, value.PropertyId)] = value;
						else {
							// Numbering restarts only when object or property differs from the
							// previous multi-valued value, so runs must be contiguous. For
							// (1,A),(1,A),(2,A),(1,A) the sequences are 0,1,0,0, and the last
							// value overwrites the first. Single-valued values in between do not
							// break a run.
							if (currentObjectId != value.ObjectId || currentPropId != value.PropertyId) {
								currentSequenceIndex = 0;
								currentObjectId = value.ObjectId;
								currentPropId = value.PropertyId;
							}
							_valuesByObjectProperty[new ObjectPropertyKey(value.ObjectId, value.PropertyId, currentSequenceIndex++, null)] = value;
						}
					}
				}
			}
		}
		public bool TryGet(long objectId, PropId propertyId, out T valueOut) {
			return _valuesByObjectProperty.TryGetValue(new ObjectPropertyKey(objectId, propertyId), out valueOut);
		}
		public bool TryGet(long objectId, PropId propertyId, int? sequence, out T valueOut) {
			return _valuesByObjectProperty.TryGetValue(new ObjectPropertyKey(objectId, propertyId, sequence, null), out valueOut);
		}
		public bool TryGet(long objectId, int propertyId, LanguageId languageId, out T valueOut) {
			return TryGet(objectId, (PropId)propertyId, languageId, out valueOut);
		}
		public bool TryGet(long objectId, PropId propertyId, LanguageId languageId, out T valueOut) {
			return _valuesByObjectProperty.TryGetValue(new ObjectPropertyKey(objectId, propertyId, languageId, null), out valueOut);
		}
		public bool TryGetNumeric(long objectId, int propertyId, out decimal? decimalOut, int? sequenceOpt = null) {
			return TryGetNumeric(objectId, (PropId)propertyId, out decimalOut, sequenceOpt);
		}
		public bool TryGetNumeric(long objectId, PropId propertyId, out decimal? decimalOut, int? sequenceOpt = null) {
			T v;
			if (TryGet(objectId, propertyId, sequenceOpt, out v)) {
				decimalOut = v.NumericValue;
				return true;
			}
			// A miss reports 0m rather than null, while a hit can still give null when the stored
			// NumericValue is null.
			decimalOut = 0m;
			return false;
		}
		public decimal? GetNumericElseNull(long objectId, int propertyId, int? sequenceOpt = null) {
			decimal? ret;
			// The ternary turns the 0m miss value into null.
			return TryGetNumeric(objectId, (PropId)propertyId, out ret, sequenceOpt) ? ret : null;
		}
		public decimal? GetNumericElseNull(long objectId, PropId propertyId, int? sequenceOpt = null) {
			decimal? ret;
			return TryGetNumeric(objectId, propertyId, out ret, sequenceOpt) ? ret : null;
		}
		public E GetEnumElseDefault<E>(long objectId, PropId propertyId, int? sequenceOpt = null) where E : struct {
			decimal? ret;
			// The result is ignored. A miss leaves ret at 0m, which reaches the cast and gives the
			// zero value, so the null check only catches a stored null NumericValue.
			TryGetNumeric(objectId, propertyId, out ret, sequenceOpt);
			// The decimal is truncated to int (2.7 becomes 2; values outside int range throw
			// OverflowException) and boxed. Unboxing to E succeeds only for int or an int-backed
			// enum; any other E throws InvalidCastException.
			if (ret == null) return default(E);
			// ReSharper disable once PossibleInvalidOperationException
			return (E)(object)(int)ret.Value;
		}
		public bool TryGetString(long objectId, int propertyId, out string stringOut, int? sequenceOpt = null) {
			return TryGetString(objectId, (PropId)propertyId, out stringOut, sequenceOpt);
		}
		public bool TryGetString(long objectId, PropId propertyId, out string stringOut, int? sequenceOpt = null) {
			T v;
			// A found entry whose StringValue is null still returns true, which tells a stored
			// null apart from a missing entry.
			if (TryGet(objectId, propertyId, sequenceOpt, out v)) {
				stringOut = v.StringValue;
				return true;
			}
			stringOut = null;
			return false;
		}
		public bool TryGetString(long objectId, int propertyId, LanguageId languageId, out string stringOut) {
			return TryGetString(objectId, (PropId)propertyId, languageId, out stringOut);
		}
		public bool TryGetString(long objectId, PropId propertyId, LanguageId languageId, out string stringOut) {
			T v;
			if (TryGet(objectId, propertyId, languageId, out v)) {
				stringOut = v.StringValue;
				return true;
			}
			stringOut = null;
			return false;
		}
		public string GetStringElseNull(long objectId, int propertyId, int? sequenceOpt = null) {
			string ret;
			// The bool is dropped, because TryGetString already sets ret to null on a miss.
			TryGetString(objectId, (PropId)propertyId, out ret, sequenceOpt);
			return ret;
		}
		public string GetStringElseNull(long objectId, PropId propertyId, int? sequenceOpt = null) {
			string ret;
			TryGetString(objectId, propertyId, out ret, sequenceOpt);
			return ret;
		}
		public string GetStringElseNull(long objectId, int propertyId, LanguageId languageId) {
			string ret;
			TryGetString(objectId, (PropId)propertyId, languageId, out ret);
			return ret;
		}
		public string GetStringElseNull(long objectId, PropId propertyId, LanguageId languageId) {
			string ret;
			TryGetString(objectId, propertyId, languageId, out ret);
			return ret;
		}
		public bool TryGetDateTime(long objectId, int propertyId, out DateTime? dateTimeOut, int? sequenceOpt = null) {
			return TryGetDateTime(objectId, (PropId)propertyId, out dateTimeOut, sequenceOpt);
		}
		public bool TryGetDateTime(long objectId, PropId propertyId, out DateTime? dateTimeOut, int? sequenceOpt = null) {
			T v;
			if (TryGet(objectId, propertyId, sequenceOpt, out v)) {
				dateTimeOut = v.DateValue;
				return true;
			}
			dateTimeOut = null;
			return false;
		}
		public DateTime? GetDateTimeElseNull(long objectId, int propertyId, int? sequenceOpt = null) {
			DateTime? ret;
			TryGetDateTime(objectId, (PropId)propertyId, out ret, sequenceOpt);
			return ret;
		}
		public DateTime? GetDateTimeElseNull(long objectId, PropId propertyId, int? sequenceOpt = null) {
			DateTime? ret;
			TryGetDateTime(objectId, propertyId, out ret, sequenceOpt);
			return ret;
		}
		public List<decimal?> GetNumerics(long objectId, int propertyId) {
			return GetNumerics(objectId, (PropId)propertyId);
		}
		public List<decimal?> GetNumerics(long objectId, PropId propertyId) {
			return GetArray(objectId, propertyId, null, v => v.NumericValue);
		}
		public List<string> GetStrings(long objectId, int propertyId, LanguageId? languageIdOpt = null) {
			return GetStrings(objectId, (PropId)propertyId, languageIdOpt);
		}
		public List<string> GetStrings(long objectId, PropId propertyId, LanguageId? languageIdOpt = null) {
			return GetArray(objectId, propertyId, languageIdOpt, v => v.StringValue);
		}
		public List<DateTime?> GetDates(long objectId, int propertyId) {
			return GetDates(objectId, (PropId)propertyId);
		}
		public List<DateTime?> GetDates(long objectId, PropId propertyId) {
			return GetArray(objectId, propertyId, null, v => v.DateValue);
		}
		public List<U> GetArray<U>(long objectId, int propertyId, LanguageId? languageId, Func<T, U> getProperty) {
			return GetArray(objectId, (PropId)propertyId, languageId, getProperty);
		}
		/// <summary>
		/// Probes sequence 0, 1, 2 and so on, stopping at the first missing key. Entries 0, 1 and 3
		/// give two items, and no entry 0 gives an empty list.
		/// </summary>
		public List<U> GetArray<U>(long objectId, PropId propertyId, LanguageId? languageId, Func<T, U> getProperty) {
			var arr = new List<U>();
			var sequence = 0;
			T v;
			while (_valuesByObjectProperty.TryGetValue(new ObjectPropertyKey(objectId, propertyId, languageId, sequence), out v)) {
				arr.Add(getProperty(v));
				sequence++;
			}
			return arr;
		}
	}
}
